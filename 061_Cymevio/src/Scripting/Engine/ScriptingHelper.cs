using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.CodeDom;

namespace Cymevio.Scripting.Engine
{
    public class ScriptingHelper
    {

        /// <summary>
        /// Directives are matched at the start of a line and without regard to letter case, so
        /// indented directives are ignored.
        /// </summary>
        internal const string fileInc = "//#FILEINCLUDE";
        internal const string dllInc = "//#DLLINCLUDE";
        internal const string dllReference = "//#Reference";
        internal const string usingstr = "using";

        /// <summary>
        /// Returns the text of each //#FILEINCLUDE:path file and throws on the first path that does
        /// not exist. A line without ':' checks an empty path, which throws.
        /// </summary>
        public static List<string> ExtractFiles(string mainCode)
        {
            List<string> files = new List<string>();
            var lines = mainCode.Split('\n');
            foreach (string line in lines)
            {
                if (line.StartsWith(fileInc, StringComparison.OrdinalIgnoreCase))
                {
                    string name = "";
                    int idx = line.IndexOf(':');
                    if (idx >= 0)
                    {
                        name = line.Substring(idx + 1, line.Length - idx - 1).Trim();
                        name = name.Trim(';');
                    }
                    if (File.Exists(name))
                    {
                        string s = File.ReadAllText(name);
                        files.Add(s);
                    }
                    else
                    {
                        throw new Exception("The source file doesn't exists:" + name);
                    }
                }
            }
            return files;
        }
        public static List<string> ExtractReferences(string mainCode)
        {
            List<string> files = new List<string>();
            var lines = mainCode.Split('\n');
            foreach (string line in lines)
            {
                if (line.StartsWith(dllInc, StringComparison.OrdinalIgnoreCase))
                {
                    // The path is everything after the directive with no separator removed, so
                    // "//#DLLINCLUDE path" works but a leading ':' stays part of the path.
                    string name = line.Substring(dllInc.Length, line.Length - dllInc.Length).Trim();
                    if (File.Exists(name))
                        files.Add(name);
                    else
                        throw new Exception("The Dll file doesn't exists:" + name);
                }
                if (line.StartsWith(dllReference, StringComparison.OrdinalIgnoreCase))
                {
                    string name = "";
                    var splits = line.Split(':');

                    if (splits.Length > 0)
                    {
                        // Parts after the first ':' are joined back together so that drive letters
                        // such as C:\x.dll survive the split.
                        for (int i = 1; i < splits.Length;i++ )
                        { 
                            name += splits[i].Trim()+":";
                        }
                        name = name.TrimEnd(':');
                        name = name.Trim(';');
                    }
                    if (!String.IsNullOrEmpty(name))
                    {
                        // Bare names get ".dll" appended. An empty name is still added to the
                        // list.
                        if (!name.EndsWith(".dll") && !name.EndsWith(".exe"))
                        {
                            name += ".dll";
                        }
                    }
                    files.Add(name);
                }
                else if (line.StartsWith(usingstr, StringComparison.OrdinalIgnoreCase))
                {
                    // Scanning stops at the first line starting with "using", so reference
                    // directives must come before the usings.
                    break;
                }
            }
            // A throwaway C# engine is used only to turn the names into full assembly paths.
            NetScriptingEngine net = new NetScriptingEngine(Cymevio.Language.Framework.Language.CSharp, null);
            List<string> lst = net.InitFullPathOfAssemblies(files);
            return lst;
        }
    }

}
