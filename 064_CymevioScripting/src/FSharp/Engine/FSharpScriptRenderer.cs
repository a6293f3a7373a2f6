/*
 * Prepares F# scripts for an external interpreter. It registers SaveChartAs, open and read_csv as
 * custom elements with parenthesized arguments. RenderCustomElement rewrites a braced file
 * reference in the element's first argument into a quoted path produced by inherited helpers: a
 * read file, a write file or a plot file, depending on the element and its mode argument. The
 * process path is the binary itself, and the only argument is the quoted input file.
 */
using System;
using System.Collections.Generic;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Common.Util;
using Cymevio.Scripting.Engine.Renderer;

namespace Cymevio.Scripting.FSharp.Engine {

  public class FSharpScriptRenderer : InterpreterScriptRenderer {

    public FSharpScriptRenderer() {
      this.File_Extension = ".fsx";

      Dictionary<string, string> h = new Dictionary<string, string>(1);

      this.AddElement("SaveChartAs", "", "(", ")", h);
      this.AddElement("open", "", "(", ")", h);
      this.AddElement("read_csv", "", "(", ")", h);
    }

    /// <summary>
    /// Increments on every rendered element for the renderer's whole lifetime, because it is never
    /// reset.
    /// </summary>
    int itemCounter = 0;

    protected override string RenderCustomElement(string element, string[] attDic, string expression) {
      itemCounter++;
      string[] subExpressions = StringUtil.CutAndSplit(expression, '(', ')', ',', '\'');
      string tempExpression = subExpressions[0];
      string[] itemTables = new string[0];

      string[] tables = StringUtil.CutAndSplit(expression, '{', '}', '|', '\'');
      tempExpression = GetExpression(tempExpression);

      // Only first arguments that start with "{" are rewritten; anything else is returned
      // unchanged.
      if (!tempExpression.StartsWith("{")) {
        return expression;
      }

      FileExpression fe = new FileExpression(tempExpression);
      fe.Name = GetExpressionWithoutBrackets(fe.Name);

      string replacement;
      string filename = GetSafeFilename(fe.Name);

      // A missing second argument gives "", so open with no mode, or with a mode other than r, w,
      // x or a, falls through to the plot-file branch.
      string sign = subExpressions.Length > 1 ? subExpressions[1] : "";
      sign = TrimStartEnd(sign);
      if (element.Equals("open", StringComparison.OrdinalIgnoreCase) && sign == "r") {
        replacement = ReadFile(fe.Name, fe.Format, fe.Name, subExpressions, tables);
      }
      else if (element.Equals("open", StringComparison.OrdinalIgnoreCase) && (sign == "w" || sign == "x" || sign == "a")) {
        replacement = AddWriteFile(fe.Name, subExpressions, tables, itemTables);
      }
      else if (element.Equals("read_csv", StringComparison.OrdinalIgnoreCase)) {
        replacement = ReadFile(fe.Name, fe.Format, fe.Name, subExpressions, tables);
      }
      else {
        replacement = AddPlotFile(filename);
      }
      // Quoting makes the substituted path an F# string literal in the rendered script.
      replacement = string.Concat("\"", replacement, "\"");
      // String.Replace swaps every occurrence of the braced text in the expression, not only the
      // first.
      expression = expression.Replace(tempExpression, replacement);
      return expression;
    }

    public override string GetProcessPath(string binPath) {
      return binPath;
    }

    public override string GetProcessArgs(string binPath, string args) {
      // The input file is quoted so a path with spaces reaches the interpreter as one argument.
      return "\"" + base.InputFile + "\""; ;
    }
  }

}
