/*
 * Rewrites Octave script calls before the script is handed to an external interpreter. The
 * constructor registers print, csvread and dlmread as elements bounded by parentheses.
 * RenderCustomElement takes the file argument of such a call; when that argument is a brace
 * expression, it turns it into a file name and produces the file content for a read, or a plot
 * file for print. The result is written back as a single-quoted string. The process is started on
 * the interpreter path with the quoted input file as its only argument.
 */
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Interpreter;
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Renderer;
using Cymevio.Common.Data;

using System.Collections.Generic;


namespace Cymevio.Scripting.Python.Engine
{
    public class OctaveScriptRenderer : InterpreterScriptRenderer
    {
        int itemCounter;

        public OctaveScriptRenderer() : base()
        {
            Dictionary<string, string> attList = new Dictionary<string, string>(1);

            AddElement("print", string.Empty, "(", ")", attList);

            AddElement("csvread", string.Empty, "(", ")", attList);
            AddElement("dlmread", string.Empty, "(", ")", attList);
        }

        protected override string RenderCustomElement(string element, string[] attDic, string expression)
        {
            itemCounter++;

            string[] exps = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');

            // For the read calls the file is the first comma-separated argument. For print it is
            // the second, or the first when print is called with a single argument.
            string exp = exps[0];
            if (element.Equals("print") && exps.Length > 1)
                exp = exps[1];


            string expp = exp;
            expp=GetExpression(expp);
            // Arguments that do not resolve to a brace expression are left as written.
            if (!expp.StartsWith("{"))
                return expression;
            string[] datExp = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');

            var fileEx = new FileExpression(expp);
            string name1 = GetExpressionWithoutBrackets(expp);
            string filename = GetSafeFilename(name1);

            string content;



            if (element.Equals("csvread", StringComparison.OrdinalIgnoreCase) || element.Equals("dlmread", StringComparison.OrdinalIgnoreCase))
            {
                content = ReadFile(fileEx.Name, fileEx.Format, filename, exps, datExp);

            }
            else
            {
                content = AddPlotFile(filename, "");
            }

            string qstring = "'" + content + "'";
            // String.Replace swaps every occurrence of the argument text in the expression, and
            // the single quotes make Octave read the value as a string.
            expression = expression.Replace(exp, qstring);

            return expression;
        }


        public override string GetProcessPath(string binPath)
        {
            return binPath;
        }
        public override string GetProcessArgs(string binPath, string args)
        {
            return "\"" + this.InputFile + "\"";
        }


    }
}
