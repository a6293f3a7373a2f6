/*
 * Registers R function calls (the png and jpeg plot devices, widget and snapshot savers, and table
 * and CSV readers and writers) with the interpreter renderer, most of them with a separator
 * attribute, then rewrites the file argument of each rendered call. RenderCustomElement finds the
 * file argument, and only when its value is a brace expression does it resolve it through
 * FileExpression. It then passes it to AddWriteFile, AddPlotFile or ReadFile according to the call
 * name and puts the returned path back into the call. GetProcessArgs and GetExePath supply the
 * Rscript command line and executable, the latter read from the R-core registry key.
 */
using Microsoft.Win32;
using Cymevio.Scripting.Engine.Interpreter;
using System.Collections.Generic;
using System.IO;
using Cymevio.Scripting.Engine.Renderer; 
using Cymevio.Common.Util;
 

namespace Cymevio.Business.RProject.Engine
{
    public class RScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented on every RenderCustomElement call before any parsing, so calls returned
        /// unchanged are counted too; nothing here resets it.
        /// </summary>
        public int itemCounter;//statistic

        /// <summary>
        /// Line arrays handed to AddWriteFile: csv2 for write.csv2, csv for write.csv and the empty
        /// table for write.table.
        /// </summary>
        private string[] csv2 = { "sep=;" };
        private string[] csv = { "sep=," };
        private string[] seperator = { "," };
        private string[] table = { };

        public RScriptRenderer()
        {
            Dictionary<string, string> att;

            // This empty dictionary is registered for both jpeg and write.table, while png gets
            // null.
            att = new Dictionary<string, string>(1);	
            AddElement(("png"), string.Empty, "(", ")", null);

            AddElement(("jpeg"), string.Empty, "(", ")", att);

            AddElement(("write.table"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ",");
            AddElement(("write.csv"), string.Empty, "(", ")", att); 

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ",");
            AddElement(("saveWidget"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ",");
            AddElement(("mapshot"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ",");
            AddElement(("webshot"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ";");
            AddElement(("write.csv2"), string.Empty, "(", ")", att);

            // read.table reuses the write.csv2 dictionary, so it is registered with sep set to a
            // semicolon.
            AddElement(("read.table"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ",");
            AddElement(("read.csv"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), ";");
            AddElement(("read.csv2"), string.Empty, "(", ")", att);

            att = new Dictionary<string, string>(1);
            att.Add(("sep"), "\t");
            AddElement(("read.delim"), string.Empty, "(", ")", att);
        }

        protected override string RenderCustomElement(string element, string[] attDic, string expression)
        {
          

            itemCounter++;


            // Splits the call's arguments on commas, with '(' and ')' as the enclosing brackets
            // and '"' as the quote character.
            string[] arr = StringUtil.CutAndSplit(expression, '(', ')', ',', '"');

            string data = "";


            // Takes the first argument whose text begins with "file" in any letter case; without
            // one, data stays empty.
            foreach (string str in arr)
            {
                if (str.StartsWith("file", System.StringComparison.OrdinalIgnoreCase))
                {
                    data = str;
                    break;
                }
            }

            string testFile = "";
            string[] dd = StringUtil.SplitToTokens(data,  '=','{','}');
            // A name=value argument yields its value token and a bare argument its only token;
            // only a value starting with "{" is rewritten, and anything else returns the call
            // untouched.
            string path = dd.Length > 1 ? GetExpression(dd[1]) : dd.Length > 0 ? GetExpression(dd[0]) : "";
            if (!path.StartsWith("{"))
                return expression;

            path = GetExpressionWithoutBrackets(path);
            // FileExpression gives the Name used as the path, plus the Title and Format passed on
            // to the helpers.
            FileExpression f = new FileExpression(path);
            path =  f.Name;

            if (element.Equals("write.table", System.StringComparison.OrdinalIgnoreCase))
            {

                testFile = AddWriteFile(path, arr, dd, table);

            }
            else if (element.Equals("write.csv", System.StringComparison.OrdinalIgnoreCase))
            {
                testFile = AddWriteFile(path, arr, dd, csv);
            }
            else if (element.Equals("mapshot", System.StringComparison.OrdinalIgnoreCase))
            {
                testFile = AddPlotFile(path, f.Title);

            }
            else if (element.Equals("webshot", System.StringComparison.OrdinalIgnoreCase))
            {
                testFile = AddPlotFile(path, f.Title);
            }
            else if (element.Equals("saveWidget", System.StringComparison.OrdinalIgnoreCase))
            {
                testFile = AddPlotFile(path,  f.Title);
            }
            else if (element.Equals("write.csv2", System.StringComparison.OrdinalIgnoreCase))
            {
                testFile = AddWriteFile(path, arr, dd,  csv2);
            }
            else if (element.Equals("read.table", System.StringComparison.OrdinalIgnoreCase) ||
                    element.Equals("read.csv", System.StringComparison.OrdinalIgnoreCase) ||
                    element.Equals("read.csv2", System.StringComparison.OrdinalIgnoreCase) ||
                    element.Equals("read.delim", System.StringComparison.OrdinalIgnoreCase))
            {
                // ReadFile receives the resolved name in both its first and third positions.
                testFile = ReadFile(path, f.Format, path, arr, dd);
            }
            else if (element.Equals("png", System.StringComparison.OrdinalIgnoreCase) ||
                     element.Equals("jpeg", System.StringComparison.OrdinalIgnoreCase))
            {
                testFile = AddPlotFile(path, f.Title);
            }

            // Replace element with custom calculated value
            if (element.Equals("saveWidget", System.StringComparison.OrdinalIgnoreCase))
            {
                // Replace swaps every occurrence of the original file argument text for
                // file="<path>"; an element matching no branch above gets file="".
                var str = "file=\"" + testFile + "\"";
                expression = expression.Replace(data, str);
            }
            else
            {
                var str = "file=\"" + testFile + "\"";
                expression = expression.Replace(data, str);
            }

            return expression;
        }

        public override string GetProcessPath(string binPath)
        {
            // Rscript is launched from the given bin path, returned unchanged.
            return binPath;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            // With InputFile C:\a.R and args "x" this builds "C:\a.R" x --verbose; with args null
            // it builds "C:\a.R" --verbose.
            string arguments = "\"" + InputFile + "\"";
            
            if (args != null)
            {
                arguments = arguments + " " + args;
            }
            arguments = arguments + " --verbose";
            return arguments;
        }

        public override string GetExePath()
        {
            // The machine hive is checked first, and the user hive only when the machine hive has
            // no R-core key.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\R-core") ??
                                      Registry.CurrentUser.OpenSubKey("SOFTWARE\\R-core");
            
            var is64BitProcess = System.Environment.Is64BitProcess;

            if (registryKey != null)
            {
                var installKey = registryKey.OpenSubKey(is64BitProcess ? "R64" : "R");
                // An R-core key without the subkey for this process's bitness yields an empty
                // path, not the PATH fallback.
                if (installKey == null)
                    return "";
                // With InstallPath C:\R in a 64-bit process this gives C:\R\bin\x64\Rscript.exe,
                // and bin\i386 in a 32-bit one.
                var parentPath =  Path.Combine(Path.Combine(
                    (string)installKey.GetValue("InstallPath"), "bin"), is64BitProcess ? "x64" : "i386");
                var scriptPath = Path.Combine(parentPath, "Rscript.exe");

                return scriptPath;
            }
            // Without an R installation in the registry (always so off Windows) the Rscript on the PATH runs.
            return "Rscript";
        }
    }


}
