/*
 * Interface exposing a file extension and a string code type for each .NET Type.
 */
using System;

namespace Cymevio.Database.Logic.CodeFactory
{
    public interface ICodeService
    {
        string GetFileExtension
        {
            get;
        }
        string GetCodeType(Type type);
    }
}
