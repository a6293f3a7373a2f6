/*
 * Rewrites file arguments of Octave print, csvread and dlmread calls. For print, the second
 * argument is used when present, and the first otherwise. If the argument resolves to a "{" form,
 * csvread and dlmread get a path from ReadFile and print gets one from AddPlotFile. The path is
 * then substituted in single quotes. The rendered file is run by passing it, quoted, to the binary
 * at binPath.
 */
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.Python.Engine
{
    public class OctaveScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented once per RenderCustomElement call on this instance.
        /// </summary>
        private int itemCounter;

        /// <summary>
        /// No File_Extension is assigned here, so the script keeps whatever extension the base
        /// renderer provides.
        /// </summary>
        public OctaveScriptRenderer()
        {
            var attr1 = new Dictionary<string, string>(1);
            AddElement("print", string.Empty, "(", ")", attr1);
            AddElement("csvread", string.Empty, "(", ")", attr1);
            AddElement("dlmread", string.Empty, "(", ")", attr1);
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
            
            var attributes = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
            var viewName = attributes[0];

            // This is an exact, case-sensitive match, unlike the case-insensitive checks further
            // down; with print(h, '{out}'), the second argument is taken.
            if (element.Equals("print") && attributes.Length > 1)
            {
                viewName = attributes[1];
            }

            var signalName = viewName;
            signalName = GetExpression(signalName);

            // Arguments not resolving to a "{" form return the expression untouched.
            if (!signalName.StartsWith("{"))
            {
                return expression;
            }

            //Get properties
            var properties = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');
            
            var fe = new FileExpression(signalName);
            var signalName2 = GetExpressionWithoutBrackets(signalName);

            string functionOutput;
            var safeSignalName = GetSafeFilename(signalName2);

            if (element.Equals("csvread", System.StringComparison.OrdinalIgnoreCase) ||
                element.Equals("dlmread", System.StringComparison.OrdinalIgnoreCase))
            {
                // ReadFile receives the safe file name as its third argument, not fe.Name.
                functionOutput = ReadFile(fe.Name, fe.Format, safeSignalName, attributes, properties);
            }
            else
            {
                functionOutput = AddPlotFile(safeSignalName);
            }

            // Single quotes form the string literal in the rewritten call, and every occurrence of
            // the argument text is replaced.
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
            // binPath and args are ignored.
            return "\"" + InputFile + "\"";
        }
    }
}
