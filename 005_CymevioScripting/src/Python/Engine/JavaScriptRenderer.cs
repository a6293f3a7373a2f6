/*
 * Rewrites the file arguments of savefig and open calls in a script before an interpreter runs it.
 * The base renderer hands each registered call to RenderCustomElement. That method resolves the
 * call's first argument with GetExpression and acts only when the result starts with "{": open
 * gets a path from ReadFile, and savefig gets one from AddPlotFile. The path, wrapped in double
 * quotes, replaces the argument. GetProcessPath and GetProcessArgs then start the binary at
 * binPath with the rendered input file as its only argument.
 */
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.Python.Engine
{
    public class JavaScriptRenderer : InterpreterScriptRenderer
    {
        /// <summary>
        /// Incremented once per RenderCustomElement call on this instance.
        /// </summary>
        private int itemCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptRenderer"/> class.
        /// </summary>
        public JavaScriptRenderer()
        {
            File_Extension = ".java";
            // One empty dictionary is shared by both registrations below, and each element is
            // delimited by "(" and ")".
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
            
            var attributes = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
            var viewName = attributes[0];

            var signalName = attributes[0];
            signalName = GetExpression(signalName);

            // When the resolved argument does not start with "{", the original expression is
            // returned unchanged.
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
                functionOutput = ReadFile(fe.Name, fe.Format, fe.Name, attributes, properties);
            }
            else
            {
                functionOutput = AddPlotFile(safeSignalName);
            }

            var newOutput = "\"" + functionOutput + "\"";
            // string.Replace swaps every occurrence of the first argument's text in the
            // expression, not only the one inside the call.
            expression = expression.Replace(viewName, newOutput);
            return expression;
        }

        public override string GetProcessPath(string binPath)
        {
            return binPath;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            // Both parameters are ignored; the quotes keep an input path containing spaces
            // together as one argument.
            return "\"" + InputFile + "\"";
        }
    }
}
