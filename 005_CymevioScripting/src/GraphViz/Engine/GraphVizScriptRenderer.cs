/*
 * Runs an external graph layout program through the interpreter engine. The configured executable
 * path is used unchanged, and the arguments name the script's input file and a PNG output path
 * from AddPlotFile. After the run, the result data set is passed to GetPlots to collect the image.
 */
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Database.Shared.Win.Dialogs;

using Cymevio.Database.Provider;

using Cymevio.Common.Framework.Services;
using Cymevio.Database;

using Cymevio.Business.Data;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Database.Data;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Common.Framework;
using Cymevio.Scripting.Python.Module;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Python;

namespace Cymevio.Scripting.GraphViz.Engine
{
  public class GraphVizScriptRenderer : InterpreterScriptRenderer
  {
    int itemCounter = 0;

    public GraphVizScriptRenderer() : base()
    {

    }

    public override string GetProcessArgs(string binPath, string args)
    {
      string outFilepath = AddPlotFile("Plot", "Graph");
      // For example "\"in.dot\" -Tpng -o\"out.png\"": the PNG goes to the registered plot path, and any
      // args passed in are ignored.
      return string.Format("\"{0}\" -Tpng -o\"{1}\"", InputFile, outFilepath);
    }

    public override string GetProcessPath(string binPath)
    {
      return binPath;
    }

    /// <summary>
    /// Called once the process has finished, so the output written by the run can be gathered into
    /// ResultDataSet.
    /// </summary>
    public override void PostProcessRun()
    {
      GetPlots(ResultDataSet);
    }

  }
}
