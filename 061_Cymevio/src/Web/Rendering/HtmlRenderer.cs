/*
 * Extends the interpreter script renderer to handle csv and json elements in HTML templates and to
 * write .html output. The constructor registers both elements with parenthesised arguments. When
 * the base renderer meets one of them, it calls RenderCustomElement, which resolves the first
 * argument to a file description, gets a path for it and puts that quoted path in place of the
 * argument.
 */
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Renderer;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Cymevio.Web.Rendering
{
    public class HtmlRenderer : Scripting.Engine.Interpreter.InterpreterScriptRenderer
    {
        /// <summary>
        /// Counts the calls to RenderCustomElement on this renderer instance and is only ever
        /// incremented.
        /// </summary>
        private int itemCounter = 0;
        public HtmlRenderer()
            : base()
        {
            File_Extension = ".html";

            // <csv(url?) { .... } />
            // Render a csv file  (give the url of the csv file or the code bloc containing the "configuration")
            var childTemplate = new Dictionary<string, string>(1);
            // Both registrations share this one empty child template dictionary.
            AddElement("csv", string.Empty, "(", ")", childTemplate);

            // <json(url?) { .... } />
            // Render a json file  (give the url of the json file or the code bloc containing the "configuration")
            AddElement("json", string.Empty, "(", ")", childTemplate);

        }
        protected override string RenderCustomElement(string element, string[] attDic, string expression)
        {
            itemCounter++;

            string[] firstPartExpressionData = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
            var originalExpression = firstPartExpressionData[0];


            // Source file
            string sourceOriginal = firstPartExpressionData[0];
            string source = sourceOriginal;
            source = GetExpression(source);
            // A source that does not resolve to a brace block is left as written: the expression
            // is returned unchanged and no file is read.
            if (!source.StartsWith("{")) return expression;
            var file = new FileExpression(source);


            file.Name = GetExpressionWithoutBrackets(file.Name);
            string path;


            // Output file
            string nameBackup = GetSafeFilename(file.Name);

            string fileName = nameBackup;

            // Culture
            string culture = TrimStartEnd(firstPartExpressionData.Length > 1 ? firstPartExpressionData[1] : "");

            var layers = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');

            if (element.Equals("csv", StringComparison.OrdinalIgnoreCase))
            {
                // csv and json make the same ReadFile call, so the format comes from the parsed
                // FileExpression and not from the element name.
                path = ReadFile(file.Name, file.Format, file.Name, firstPartExpressionData, layers);
            }
            else if (element.Equals("json", StringComparison.OrdinalIgnoreCase))
            {
                path = ReadFile(file.Name, file.Format, file.Name, firstPartExpressionData, layers);
            }
            else
            {
                path = AddPlotFile(fileName, "");
            }


            // For example, if ReadFile returns data/a.csv, every occurrence of the first
            // argument's text in the expression becomes '/data/a.csv'.
            var filePath = "'/" + path + "'";
            expression = expression.Replace(originalExpression, filePath);


            return expression;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            return binPath;
        }

    }
}
