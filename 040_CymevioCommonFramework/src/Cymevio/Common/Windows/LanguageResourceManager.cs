using System;
using System.IO;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// Finds the syntax definitions of the text editor: XML files named after the language in
    /// the Languages folder of the application, e.g. "Languages\SQL.xml".
    /// </summary>
    public class LanguageResourceManager
    {
        public string GetResource(string languageName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", languageName + ".xml");
        }
    }
}
