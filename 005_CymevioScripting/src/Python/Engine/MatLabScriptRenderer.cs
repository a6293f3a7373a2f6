/*
 * Rewrites file arguments in MATLAB scripts and runs them headless. saveas, readtable and
 * csvimport are registered as custom elements, and RenderCustomElement picks the argument that
 * holds the file. That is the second argument for saveas and the first for the other two. If the
 * resolved argument starts with "{", the readers get a path from ReadFile and saveas gets one from
 * AddPlotFile, substituted in double quotes. GetProcessArgs makes MATLAB run the rendered file and
 * then exit.
 */
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.Python.Engine
{
    public class MatLabScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented once per RenderCustomElement call on this instance.
        /// </summary>
        private int itemCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="MatLabScriptRenderer"/> class.
        /// </summary>
        public MatLabScriptRenderer()
        {
            File_Extension = ".m";
            // A single empty dictionary is shared by the three registrations.
            var attr1 = new Dictionary<string, string>(1);
            AddElement("saveas", string.Empty, "(", ")", attr1);
            AddElement("readtable", string.Empty, "(", ")", attr1);
            AddElement("csvimport", string.Empty, "(", ")", attr1);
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
            // The comparison ignores case, and with a single argument the first one is kept.
            if (element.Equals("saveas", System.StringComparison.OrdinalIgnoreCase) && attributes.Length > 1)
            {
                // saveas takes the figure handle first and the file name second.
                viewName = attributes[1];
            }

            var signalName = viewName;
            signalName = GetExpression(signalName);

            // An argument that does not resolve to a "{" form leaves the call unchanged.
            if (!signalName.StartsWith("{"))
            {
                return expression;
            }

            //Get properties
            var properties = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');
            
            var fe = new FileExpression(signalName);
            var signalName2 = GetExpressionWithoutBrackets(signalName);

            string functionOutput;
            // The brace-free expression is made file-name safe; only the AddPlotFile branch uses
            // the result.
            var safeSignalName = GetSafeFilename(signalName2);

            if (element.Equals("readtable", System.StringComparison.OrdinalIgnoreCase) ||
                element.Equals("csvimport", System.StringComparison.OrdinalIgnoreCase))
            {
                // readtable and csvimport read an input data file; other elements use AddPlotFile below.
                functionOutput = ReadFile(fe.Name, fe.Format, fe.Name, attributes, properties);
            }
            else
            {
                // saveas, and any other element that reaches this method, gets a plot file path.
                functionOutput = AddPlotFile(safeSignalName);
            }

            var newOutput = "\"" + functionOutput + "\"";
            // Every occurrence of the chosen argument's text is replaced, so a figure handle equal
            // to the file text would be swapped too.
            expression = expression.Replace(viewName, newOutput);
            return expression;
        }

        public override string GetProcessPath(string binPath)
        {
            return binPath;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            // The -r command runs the input file and then calls exit, so the MATLAB process ends
            // after the script. The other flags turn off the display, splash screen and desktop.
            return " -nodisplay -nosplash -nodesktop -r \"run('" + InputFile + "'); exit; \"";
        }
    }
}
