/*
 * Rewrites file arguments of Python savefig, to_csv, open and read_csv calls before the script
 * runs. RenderCustomElement resolves the first argument and returns the expression unchanged
 * unless the result starts with "{". It then routes the call by element and, for open, by the mode
 * in the second argument. Reads go to ReadFile, writes to AddWriteFile, and anything else to
 * AddPlotFile. The chosen path replaces the argument in single quotes. The rendered file is run by
 * passing it, quoted, to the binary at binPath.
 */
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.Python.Engine
{
    public class PythonScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented once per RenderCustomElement call on this instance.
        /// </summary>
        private int itemCounter;
        /// <summary>
        /// Always empty and passed as AddWriteFile's last argument; inside RenderCustomElement a
        /// local named properties hides it, so it is reached as this.properties.
        /// </summary>
        private readonly string[] properties = new string[0];

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonScriptRenderer"/> class.
        /// </summary>
        public PythonScriptRenderer()
        {
            File_Extension = ".py";
            var attr1 = new Dictionary<string, string>(1);
            AddElement("savefig", string.Empty, "(", ")", attr1);
            AddElement("to_csv", string.Empty, "(", ")", attr1);
            AddElement("open", string.Empty, "(", ")", attr1);
            AddElement("read_csv", string.Empty, "(", ")", attr1);
        }

        /// <summary>
        /// Special methid to augment script renderer
        /// </summary>
        /// <param name="element"></param>
        /// <param name="attDic"></param>
        /// <param name="expression"></param>
        protected override string RenderCustomElement(string element, string[] attDic, string expression)
        {
          
            itemCounter++;
            
            // The first piece is the file argument to resolve, and the second, when present, is
            // open's mode.
            var attributes = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
            var viewName = attributes[0];

            var signalName = attributes[0];
            // Unlike the other renderers, properties are cut out before the "{" check, so this
            // runs even for calls that are returned unchanged.
            var properties = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');

            signalName = GetExpression(signalName);

            if (!signalName.StartsWith("{"))
            {
                return expression;
            }
       
            // Name is overwritten with the brace-free form, which is then what ReadFile,
            // AddWriteFile and GetSafeFilename receive.
            var fe = new FileExpression(signalName)
            {
                Name = GetExpressionWithoutBrackets(signalName)
            };
            string functionOutput;
            var safeSignalName = GetSafeFilename(fe.Name);
            // With only one argument, mode is empty, so a plain open call reads.
            var mode = TrimStartEnd(attributes.Length > 1 ? attributes[1] : "");
    
            // open with an empty mode or a mode holding r (and none of w, x, a) reads; modes holding
            // w, x or a write, including binary and update variants; any other mode falls to AddPlotFile.
            if (element.Equals("open", System.StringComparison.OrdinalIgnoreCase) && mode.IndexOfAny(new[] { 'w', 'x', 'a' }) < 0 && (mode.Length == 0 || mode.Contains("r")))
            {
                // Example: mode "rb" contains r and none of w, x, a, so it reads, whereas "w+"
                // fails this test and writes in the branch below.
                functionOutput = ReadFile(fe.Name, fe.Format, fe.Name, attributes, properties);
            }
            else if(element.Equals("to_csv", System.StringComparison.OrdinalIgnoreCase))
            {
                // to_csv always writes, whatever its second argument holds.
                functionOutput = AddWriteFile(fe.Name, attributes, properties, this.properties);
            }
            else if (element.Equals("open", System.StringComparison.OrdinalIgnoreCase) && mode.IndexOfAny(new[] { 'w', 'x', 'a' }) >= 0)
            {
                functionOutput = AddWriteFile(fe.Name, attributes, properties, this.properties);
            }
            else if (element.Equals("read_csv", System.StringComparison.OrdinalIgnoreCase)  || element.Equals("read_file", System.StringComparison.OrdinalIgnoreCase))
            {
                functionOutput = ReadFile(fe.Name, fe.Format, fe.Name, attributes, properties);
            }
            else
            {
                // For example, open with mode "b" has neither r nor w, x, a and lands here, as
                // does savefig.
                functionOutput = AddPlotFile(safeSignalName);
            }

            // The path is substituted in single quotes, and every occurrence of the first
            // argument's text is replaced.
            var newOutput = "'" + functionOutput + "'";
            expression = expression.Replace(viewName, newOutput);
            return expression;
        }

        public override string GetProcessPath(string binPath)
        {
            return binPath;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            // binPath and args are ignored; only the quoted input file is passed.
            return "\"" + InputFile + "\"";
        }
    }
}
