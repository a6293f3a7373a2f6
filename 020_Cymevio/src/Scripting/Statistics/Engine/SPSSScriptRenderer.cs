/*
 * Renders scripts for the SPSS module's interpreter engine. The first argument of savefig and open
 * elements is turned into a quoted value from ReadFile or AddPlotFile. The run writes HTML to a
 * temporary file named in GetProcessArgs, and PostProcessRun reads that file into OutputContent.
 */
using Cymevio.Common.IO;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Renderer;
using System;
using System.Collections.Generic;

namespace Cymevio.Scripting.Statistics.Engine
{
    public class SPSSScriptRenderer : Cymevio.Scripting.Engine.Interpreter.InterpreterScriptRenderer
	{
        #region Fields (2) 

        /// <summary>
        /// Set by each GetProcessArgs call to the path TempFileHelper.CreateTmpFile returns, so
        /// PostProcessRun reads the file named for the latest run.
        /// </summary>
        string outputFile = "";
        int itemCounter;

        #endregion Fields 

        #region Constructors (1) 

        public SPSSScriptRenderer()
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
			// The first split part is kept twice: once as the literal text to replace and, after
			// GetExpression, as the file expression to resolve.
			var substs = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
			string nexpression = substs[0];
			string file = substs[0];
			file = GetExpression(file);

			if (!file.StartsWith("{"))
				return expression;

			//get modifiers after |
			var pars = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');

			FileExpression fileExp = new FileExpression(file);
			string origfileName = GetExpressionWithoutBrackets(file);
			string fileContent;
			string fileName = GetSafeFilename(origfileName);

			if (element.Equals("open", StringComparison.OrdinalIgnoreCase) || element.Equals("open", StringComparison.OrdinalIgnoreCase))
			{
				fileContent = ReadFile(fileExp.Name, fileExp.Format, fileName, substs, pars);
			}
			else
			{
				fileContent = AddPlotFile(fileName, fileName);
			}
			string replWith = "'" + fileContent + "'";
			// The resolved value goes into the script wrapped in single quotes; if nexpression
			// occurs more than once, every occurrence is replaced.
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
            // binPath and args are ignored; the arguments are the quoted input file, -o with the
            // quoted output path, and -O format=html.
            outputFile = TempFileHelper.CreateTmpFile(true);
            return "\"" + InputFile + "\" -o \"" + outputFile + "\" -O format=html";
        }

        public override void PostProcessRun()
        {
            if (System.IO.File.Exists(outputFile))
            {
                OutputContent = System.IO.File.ReadAllText(outputFile);
            }
        }

        #endregion Methods 
    }
}
