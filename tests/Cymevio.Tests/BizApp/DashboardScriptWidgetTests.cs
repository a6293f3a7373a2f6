using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Board.Core.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Tests.DatabaseWin;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class DashboardScriptWidgetTests
    {
        /// <summary>
        /// A script item of a scripting module that BizApp loads (the exports of Cymevio.Business.Table.Main, one of
        /// AppInfo.Modules), run on a data set as a dashboard's script widget runs it with the interpreter path its
        /// module's settings command stores, gives its output table. The R script also calls read.csv
        /// without a file= argument.
        /// </summary>
        [Theory]
        [InlineData("Python", "python3", "total.py", "import csv\nrows = list(csv.DictReader(open('{Orders}', 'r')))\nf = open('{Total}', 'w')\nf.write('n,qty\\n%d,%d\\n' % (len(rows), sum(int(r['qty']) for r in rows)))\nf.close()")]
        [InlineData("RSta", "Rscript", "total.r", "d <- read.csv(file=\"{Orders}\")\nkeys <- read.csv(text=\"k,v\")\nwrite.csv(data.frame(n = nrow(d), qty = sum(d$qty)), file=\"{Total}\", row.names = FALSE)")]
        public void ScriptWidgetRunsTheModulesScriptOnADataSet(string moduleName, string exe, string script, string code)
        {
            string dll = Path.Combine(Path.GetDirectoryName(typeof(ModuleManager).Assembly.Location), "Cymevio.Business.Table.Main.dll");
            var module = new CompositionContainer(new TypeCatalog(Types(Assembly.LoadFrom(dll)).Where(t => t.IsDefined(typeof(ExportAttribute), false))))
                .GetExportedValues<IModule>().Cast<BaseModule>().Single(m => m.ModuleName == moduleName);
            // The widget reads the path the module's settings command stores, under "<ModuleName>ExePath".
            Assert.Equal(moduleName, new Shell().Command(module, null, "ExePathSelectionCmd").ModuleName);

            var provider = TestDb.Connect(TestDb.MariaDb());
            string t = "bizapp_ds_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            provider.ExecuteNonQuery("CREATE TABLE " + t + " (region VARCHAR(20), qty INT)");
            try
            {
                provider.ExecuteNonQuery("INSERT INTO " + t + " VALUES ('North', 3), ('South', 4)");
                var ips = DataSetTests.NewProject();
                ips.AddFile("DataSets", "Sales.dset", DataSetTests.Text("#DataSetName: Sales\n#Name:Orders\nSELECT * FROM " + t + ";"), null, null);
                ips.AddFile(moduleName, script, DataSetTests.Text(code), null, null);
                var item = new ProjectItem { Name = "Sales.dset", ModuleName = "DataSets", DbProvider = provider };
                string err;
                var dataSets = new List<DataSet> { new DataSetManager(null, ips).GetDataSet(ips, item, null, false, out err) };

                // ScriptComponentWin/Wpf._VisualizeItem (whose BaseDComponent holds WPF colours, so it can't load under Mono).
                DataSet result = ScriptEngineFactory.GetScriptEngine(moduleName, script, exe, new Shell().As<IFrameworkServiceProvider>())
                    .ExecuteScriptSynch(null, null, dataSets, ips.GetFileContent(moduleName, script)).ResultDataSet;

                Assert.Equal(new object[] { "2", "7" }, result.Tables["Total"].Rows[0].ItemArray);
            }
            finally
            {
                provider.ExecuteNonQuery("DROP TABLE " + t);
            }
        }

        /// <summary>
        /// A WinForms widget whose drawing fails hands the exception to the frame around it (ComponentVisualizerWpf
        /// shows it), as the WPF widgets do.
        /// </summary>
        [Fact]
        public void WinFormsWidgetShowsItsErrorInItsFrame()
        {
            var thrown = new InvalidOperationException("no data");
            object shown = null;
            new FailingWidget(thrown) { ComponentVisualizer = Fake<Cymevio.Dashboard.Controls.IComponentVisualizer>.Of((m, a) => { if (m == "OnError") shown = a[0]; return null; }) }.VisualizeItem();
            Assert.Same(thrown, shown);
        }

        class FailingWidget : Cymevio.Dashboard.Controls.Visualizers.BaseComponent
        {
            private readonly Exception exp;
            public FailingWidget(Exception exp) { this.exp = exp; }
            protected override void _VisualizeItem(bool designMode) { throw exp; }
        }

        static Type[] Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
        }

    }
}
