/*
 * Adapts the interpreter script renderer for PSPP runs. The first argument of each savefig or open
 * element is rewritten into a quoted reference before the script runs. GetProcessArgs then creates
 * a temporary output file and asks for HTML output, and PostProcessRun loads that file into
 * OutputContent, so the two calls must come in that order.
 */
using Cymevio.Common.IO;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Renderer;
using Cymevio.Scripting.Framework;
using System;
using System.Collections.Generic;
using System.IO;

namespace Cymevio.Scripting.Statistics.Engine
{
    public class PSPPScriptRenderer : Cymevio.Scripting.Engine.Interpreter.InterpreterScriptRenderer
	{
        #region Fields (2) 

        /// <summary>
        /// Empty until GetProcessArgs runs; File.Exists on an empty path is false, so
        /// PostProcessRun then leaves OutputContent unchanged.
        /// </summary>
        string outputFile = "";
        int itemCounter;

        #endregion Fields 

        #region Constructors (1) 

        public PSPPScriptRenderer()
        {
            var marks = new Dictionary<string, string>(1);
            AddElement("savefig", string.Empty, "(", ")", marks);
            AddElement("open", string.Empty, "(", ")", marks);
        }

        #endregion Constructors 

        #region Methods (4) 

        // Protected Methods (1) 

		protected override string RenderCustomElement(string element, string[] attDic, string expression)
		{
			itemCounter++;
			var substs = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
			string nexpression = substs[0];
			string file = substs[0];
			file = GetExpression(file);

			// Only a first argument whose expression starts with "{" is rewritten; any other
			// element text is returned untouched.
			if (!file.StartsWith("{"))
				return expression;

			//get modifiers after |
			var pars = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');

			FileExpression fileExp = new FileExpression(file);
			string origfileName = GetExpressionWithoutBrackets(file);
			string fileContent;
			string fileName = GetSafeFilename(origfileName);

			// open reads data through ReadFile; every other registered element, here savefig, gets
			// its value from AddPlotFile with the safe name passed as both arguments.
			if (element.Equals("open", StringComparison.OrdinalIgnoreCase) || element.Equals("open", StringComparison.OrdinalIgnoreCase))
			{
				fileContent = ReadFile(fileExp.Name, fileExp.Format, fileName, substs, pars);
			}
			else
			{
				fileContent = AddPlotFile(fileName, fileName);
			}
			string replWith = "'" + fileContent + "'";
			expression = expression.Replace(nexpression, replWith);
			return expression;
		}

        // Public Methods (3) 

        public override string GetProcessPath(string binPath)
        {
            return binPath;
        }

        public override string GetProcessArgs(string binPath, string args)
        {
            outputFile = TempFileHelper.CreateTmpFile(true);
            return "\"" + InputFile + "\" -o \"" + outputFile + "\" -O format=html";
        }

        public override void PostProcessRun()
        {
            if (File.Exists(outputFile))
            {
                OutputContent = File.ReadAllText(outputFile);
            }
        }

        #endregion Methods 
    }
}
