/*
 * Runs Python and R scripts through InterpreterScriptEngine against a one-table data set. Run
 * builds that data set, chooses the renderer from the executable name and executes synchronously,
 * so each test reads results or errors straight from the returned data. The last test drives
 * RModule the way the shell does: it picks the interpreter path once through the Settings command,
 * then executes a project item with no further file dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Logic;
using Cymevio.Business.RProject;
using Cymevio.Business.RProject.Engine;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Python.Engine;
using Cymevio.Tests.BizApp;
using Cymevio.Tests.DatabaseWin;
using Xunit;

namespace Cymevio.Tests.Scripting
{
    // Python and R scripts as PythonModule and RModule run them: InterpreterScriptEngine with the
    // language's renderer, over the data sets of the item's data source.
    public class InterpreterScriptTests
    {
        /// <summary>
        /// Only "python3" selects the Python renderer, and every other executable name gets the R
        /// renderer. The data set goes in as a one-element list, and the remaining engine arguments
        /// are null.
        /// </summary>
        static ExecuteResultData Run(string exe, string script)
        {
            // The table name matches the {Sales} placeholder that the scripts read from.
            var sales = new DataTable("Sales");
            sales.Columns.Add("region");
            // Only qty is typed int; region stays a string column.
            sales.Columns.Add("qty", typeof(int));
            // Two rows with qty 3 and 4, so a correct script writes n = 2 and qty = 3 + 4 = 7.
            sales.Rows.Add("north", 3);
            sales.Rows.Add("south", 4);
            var ds = new DataSet();
            ds.Tables.Add(sales);
            // The cast gives both branches the common base type the conditional operator needs.
            InterpreterScriptRenderer renderer = exe == "python3" ? new PythonScriptRenderer() : (InterpreterScriptRenderer)new RScriptRenderer();
            return new InterpreterScriptEngine(exe, null, renderer).ExecuteScriptSynch(null, new List<DataSet> { ds }, null, script);
        }

        /// <summary>
        /// Python writes the file in text mode and in binary mode with encode(). R reads it with
        /// read.csv and with read.csv2. Each variant must still produce 2 rows and a qty total of
        /// 7.
        /// </summary>
        [Theory]
        [InlineData("python3", "import csv\nrows = list(csv.DictReader(open('{Sales}', 'r')))\nf = open('{Total}', 'w')\nf.write('n,qty\\n%d,%d\\n' % (len(rows), sum(int(r['qty']) for r in rows)))\nf.close()")]
        [InlineData("python3", "import csv\nrows = list(csv.DictReader(open('{Sales}')))\nf = open('{Total}', 'wb')\nf.write(('n,qty\\n%d,%d\\n' % (len(rows), sum(int(r['qty']) for r in rows))).encode())\nf.close()")]
        [InlineData("Rscript", "d <- read.csv(file=\"{Sales}\")\nwrite.csv(data.frame(n = nrow(d), qty = sum(d$qty)), file=\"{Total}\", row.names = FALSE)")]
        [InlineData("Rscript", "d <- read.csv2(file=\"{Sales}\")\nwrite.csv(data.frame(n = nrow(d), qty = sum(d$qty)), file=\"{Total}\", row.names = FALSE)")]
        public void ScriptReadsTableAndWritesResult(string exe, string script)
        {
            var result = Run(exe, script);
            Assert.Empty(result.Errors);
            // The Total table's values come back as strings, so the expected row is "2", "7"
            // rather than numbers.
            Assert.Equal(new object[] { "2", "7" }, result.ResultDataSet.Tables["Total"].Rows[0].ItemArray);
        }

        [Theory]
        [InlineData("python3", "raise ValueError('bad input')")]
        [InlineData("Rscript", "stop('bad input')")]
        public void ScriptErrorIsReported(string exe, string script)
        {
            // The interpreter's failure message must appear in some entry of Errors.
            Assert.Contains(Run(exe, script).Errors, e => e.ErrorText.Contains("bad input"));
        }

        /// <summary>The R path chosen with the R module's Settings command runs an R script item: no dialog asks again.</summary>
        [Fact]
        public void RScriptRunsWithThePathChosenInSettings()
        {
            // A unique temp path keeps runs from colliding; the file is deleted after the
            // assertions.
            string file = Path.Combine(Path.GetTempPath(), "rscript_" + Guid.NewGuid().ToString("N") + ".bizapp");
            var ps = new ProjectService(new AppInfo(), null);
            ps.NewProject(file, string.Empty);
            // The item's script ignores any input and writes a single value, n = 5, to {Total}.
            var item = new ProjectItem { Name = "n.r", ModuleName = RModule.Module_Name, DataAsStream = DataSetTests.Text("write.csv(data.frame(n = 5), file=\"{Total}\", row.names = FALSE)") };
            ps.AddItem(item);
            var module = new Shell().Module(new RModule(), null);
            // The module is given the new project through ips before the item runs.
            module.ips = ps;
            List<DataSet> result = null;

            // Shell.FileDialogs runs the block, answers each file dialog with the Rscript path and
            // returns how many dialogs were shown.
            int dialogs = Shell.FileDialogs(() =>
            {
                module.Commands.Single(c => c.Name == "ExePathSelectionCmd").OnClick(null, (object)null);
                result = module.ExecuteItem(item, null);
            }, "/usr/bin/Rscript");

            // One dialog means only the Settings command asked for the path; ExecuteItem reused
            // it.
            Assert.Equal(1, dialogs);
            // The value written by the script is read back as the string "5".
            Assert.Equal("5", result[0].Tables["Total"].Rows[0][0]);
            File.Delete(file);
        }
    }
}
