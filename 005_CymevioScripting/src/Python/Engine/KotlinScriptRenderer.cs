/*
 * Rewrites the file arguments of savefig and open calls in a Kotlin script, then runs it as a
 * script file. RenderCustomElement resolves the first argument of each call and acts only when the
 * result starts with "{". open is served by ReadFile and savefig by AddPlotFile, and the path is
 * substituted back into the expression. GetTempFile gives the rendered script a ".kts" name.
 * GetProcessArgs passes that file to the binary at binPath behind a -script flag.
 */
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.Python.Engine
{
    public class KotlinScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented once per RenderCustomElement call on this instance.
        /// </summary>
        private int itemCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="KotlinScriptRenderer"/> class.
        /// </summary>
        public KotlinScriptRenderer()
        {
            File_Extension = ".kts";
            var attr1 = new Dictionary<string, string>(1);
            AddElement("savefig", string.Empty, "(", ")", attr1);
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
            
            // The first piece of the argument list is the one resolved and replaced; the full list
            // also goes to ReadFile.
            var attributes = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
            var viewName = attributes[0];

            var signalName = attributes[0];
            signalName = GetExpression(signalName);

            // Arguments that do not resolve to a "{" form are left exactly as written.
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

            if (element.Equals("open", System.StringComparison.OrdinalIgnoreCase) ||
                element.Equals("open", System.StringComparison.OrdinalIgnoreCase))
            {
                // Here ReadFile's third argument is the brace-stripped expression, not fe.Name as
                // in the JavaScript and Julia renderers.
                functionOutput = ReadFile(fe.Name, fe.Format, signalName2, attributes, properties);
            }
            else
            {
                functionOutput = AddPlotFile(safeSignalName);
            }

            // Double quotes wrap the path here, as Kotlin string literals require.
            var newOutput = "\"" + functionOutput + "\"";
            // Every occurrence of the first argument's text is replaced, not only the one inside
            // the call.
            expression = expression.Replace(viewName, newOutput);
            return expression;
        }

        public override string GetTempFile(string tempFile, string fileExt)
        {
            // The result is always tempFile plus ".kts", whatever fileExt holds; for example,
            // "run1" becomes "run1.kts".
            var rtn = tempFile + ".kts";
            return rtn;
        }

        public override string GetProcessPath(string binPath)
        {
            return binPath;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            // args is ignored, and the quoted input path follows the -script flag.
            return "-script \"" + InputFile + "\"";
        }
    }
}
