/*
 * Holds backslash path separators for directories and zip entries, plus a relative prefix that
 * steps up one folder.
 */
using System.Reflection.Emit;
using System.Xml.Serialization;
using Cymevio.Business.Data;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Summary description for NEnvironment.
    /// </summary>
    public class NEnvironment
    {
        public const char DirectorySeparatorChar = '\\';
        public NEnvironment()
        {
        }

        /// <summary>
        /// These statics are writable, so a change affects every caller.
        /// </summary>
        public static char ZipDirSepChar = '\\';
        public static string ProjectFilePathExt="..\\";

    }
}
