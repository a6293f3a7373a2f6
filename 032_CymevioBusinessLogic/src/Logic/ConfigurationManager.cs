/*
 * Declares ConfigurationManager as a public class with no fields, methods or state.
 */
using Cymevio.Business.Logic.Data.Settings;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;
using System.Xml.Serialization;

namespace Cymevio.Business.Logic.Logic
{
    public class ConfigurationManager
    {
    }
}
