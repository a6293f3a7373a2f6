/*
 * Adapts the interpreter script renderer for Prism scripts. The constructor registers five export
 * and open elements. RenderCustomElement replaces the first argument of Open and OpenOutput with
 * the result of ReadFile, and the first argument of the export elements with the result of
 * AddPlotFile. No command-line arguments are produced, and nothing is read back after the run.
 */
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Renderer;
using System;
using System.Collections.Generic;

namespace Cymevio.Scripting.Statistics.Engine
{
    public class PrismScriptRenderer : Cymevio.Scripting.Engine.Interpreter.InterpreterScriptRenderer
    {
        #region Fields (1) 

        int itemCounter;

        #endregion Fields 

        #region Constructors (1) 

        public PrismScriptRenderer()
        {
            // One empty dictionary instance is shared by every registered element; Open passes a
            // double quote for both delimiter arguments, and the others pass empty strings.
            var mark = new Dictionary<string, string>(1);
            AddElement("ExportPNG", string.Empty, "", "", mark);
            AddElement("ExportWMF", string.Empty, "", "", mark);
            AddElement("ExportJPG ", string.Empty, "", "", mark);
            AddElement("Open", string.Empty, "\"", "\"", mark);            
            AddElement("OpenOutput", string.Empty, "", "", mark);
        }

        #endregion Constructors 

        #region Methods (4) 

        // Protected Methods (1) 

        protected override string RenderCustomElement(string element, string[] attDic, string expression)
        {
            // Counts every call, including calls that return the expression unchanged below.
            itemCounter++;            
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
            if (element.Equals("Open", StringComparison.OrdinalIgnoreCase) || element.Equals("OpenOutput", StringComparison.OrdinalIgnoreCase))
            {
                fileContent = ReadFile(fileExp.Name, fileExp.Format, fileName, substs, pars);                
            }
            else
            {
                fileContent = AddPlotFile(fileName, fileName);
            }
            string replWith = "'" + fileContent + "'";
            // String.Replace swaps every occurrence: with a first argument A and a result B, each
            // A in the expression becomes 'B', single quotes included.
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
            // Returns an empty argument string, and GetProcessPath returns the binary path
            // unchanged.
            return "";
        }

        public override void PostProcessRun()
        {
        }

        #endregion Methods 
    }
}
