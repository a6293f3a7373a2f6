/*
 * Rewrites the file arguments of Julia output and input calls before the script runs. For each
 * registered call, RenderCustomElement resolves the first argument with GetExpression and leaves
 * the call alone unless the result starts with "{". open takes its path from ReadFile. savefig,
 * png, html, pdf, eps and text all take theirs from AddPlotFile. The double-quoted path then
 * replaces the argument. The script is launched by running binPath with the quoted input file as
 * its argument.
 */
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.Python.Engine
{
    public class JuliaScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented once per RenderCustomElement call on this instance.
        /// </summary>
        private int itemCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="JuliaScriptRenderer"/> class.
        /// </summary>
        public JuliaScriptRenderer()
        {
            File_Extension = ".jl";
            // The same empty dictionary instance is passed to all seven registrations.
            var attr1 = new Dictionary<string, string>(1);
            AddElement("savefig", string.Empty, "(", ")", attr1);
            AddElement("png", string.Empty, "(", ")", attr1);
            AddElement("html", string.Empty, "(", ")", attr1);
            AddElement("pdf", string.Empty, "(", ")", attr1);
            AddElement("eps", string.Empty, "(", ")", attr1);
            AddElement("text", string.Empty, "(", ")", attr1);
            AddElement("open", string.Empty, "(", ")", attr1);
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
            
            // The piece before the first comma is the one resolved and replaced, while the whole
            // list is still handed to ReadFile.
            var attributes = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
            var viewName = attributes[0];

            var signalName = attributes[0];
            signalName = GetExpression(signalName);

            if (!signalName.StartsWith("{"))
            {
                return expression;
            }

            //Get properties
            var properties = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');
            
            // FileExpression is built from the resolved form, which still has its braces, whereas
            // the brace-free form below feeds only GetSafeFilename.
            var fe = new FileExpression(signalName);
            var signalName2 = GetExpressionWithoutBrackets(signalName);

            string functionOutput;
            var safeSignalName = GetSafeFilename(signalName2);

            if (element.Equals("open", System.StringComparison.OrdinalIgnoreCase) ||
                element.Equals("open", System.StringComparison.OrdinalIgnoreCase))
            {
                functionOutput = ReadFile(fe.Name, fe.Format, fe.Name, attributes, properties);
            }
            else
            {
                // Every element except open (savefig, png, html, pdf, eps, text) gets a plot file
                // path here.
                functionOutput = AddPlotFile(safeSignalName);
            }

            var newOutput = "\"" + functionOutput + "\"";
            // Every occurrence of the first argument's text in the expression is replaced, not
            // only the one inside the call.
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
