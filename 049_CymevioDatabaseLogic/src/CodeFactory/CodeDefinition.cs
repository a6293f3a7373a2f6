/*
 * Declares an empty CodeDefinition class in the code factory namespace.
 */
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using System.IO.Compression;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeDefinition
    {
    }
}
