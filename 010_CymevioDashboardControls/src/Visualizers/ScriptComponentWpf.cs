/*
 * Runs a script stored in the component's module and shows its results as a grid of items.
 * LoadVisualizer must run first: it fetches the project item and reads the script engine's
 * executable path from configuration under the module name followed by ExePath. Each redraw
 * outside design mode loads the script text, gathers the data sets for the data source and current
 * parameters, and executes the script synchronously. It then fills itemsView with every result
 * table except Outputs, Errors and Plots, followed by one entry per row of the Plots table.
 */
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Board.Core.Logic;
using System.Data;
using System;
using Cymevio.Scripting.Engine.Net;
using System.Collections.Generic;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;
using Cymevio.Common.Utility;
using System.ComponentModel;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for ScriptComponentWpf.xaml
    /// </summary>
    [Designer(typeof(TableViewDesigner))]
    public partial class ScriptComponentWpf : BaseComponentWpf
    {
        string exePath = "";
        public ScriptComponentWpf()
        {
            InitializeComponent();


        }


        #region Component View

        public override void LoadVisualizer()
        {

            projItem = ips.GetProjectItem(this.comp.ModuleName, this.comp.Name);
            var cs = this.ifsp.GetService<Cymevio.Common.Framework.Services.IConfigService>();
            // For a module named Stats, the configuration key read is StatsExePath.
            exePath = cs.GetValue(this.comp.ModuleName + "ExePath");


        }
        protected override void _VisualizeItem(bool designMode)
        {
            if (string.IsNullOrEmpty(this.comp.Name))
                return;
            if (this.comp == null)
            {
                throw new Exception("Could not find the query.");
            }

            if (!designMode)
            {

                string txt = this.ips.GetFileContent(this.comp.ModuleName, this.comp.Name);

                Dictionary<string, string> pars = ids.GetPrameters();

                // The component's own DataSource takes precedence; an empty string falls back to
                // the project item loaded in LoadVisualizer.
                var dataSource = this.comp.DataSource != string.Empty ? this.comp.DataSource : this.projItem.DataSource;
                List<DataSet> dslist = ids.GetDataSetList(null, dataSource, pars);

                var ds = Cymevio.Board.Core.Logic.ScriptEngineFactory.GetScriptEngine(comp.ModuleName, comp.Name, this.exePath, this.ifsp);

                var result = ds.ExecuteScriptSynch(null, null, dslist, txt, null);
                // Earlier results are cleared first, so each redraw replaces the items instead of
                // adding to them.
                this.itemsView.ClearItems();



                DataSet dbds = result.ResultDataSet;
                var plotTable = dbds.Tables["Plots"];
                if (plotTable != null)
                {
                    // The item count is the plot rows plus every other data table; with 3 plots
                    // and tables Outputs, Errors, Plots, T1 and T2 it is 3 + 2 = 5. Without a
                    // Plots table, Init is skipped.
                    int outCount = plotTable.Rows.Count;

                    foreach (System.Data.DataTable t in dbds.Tables)
                    {
                        if (t.TableName == "Outputs" || t.TableName == "Errors" || t.TableName == "Plots")
                            continue;
                        outCount++;
                    }

                    // Width and Height are cut to whole numbers by the int casts.
                    this.itemsView.Init(outCount, (int)this.comp.Width, (int)this.comp.Height);
                }
                foreach (System.Data.DataTable t in dbds.Tables)
                {
                    if (t.TableName == "Outputs" || t.TableName == "Errors" || t.TableName == "Plots")
                        continue;
                    this.itemsView.PopulateData(t);
                }

                if (plotTable != null)
                {
                    foreach (DataRow tr in plotTable.Rows)
                    {
                        var rowType = tr["Type"].ToString();
                        // Rows of type link show their Text under their Title; every other type
                        // shows the Plot column's value with an empty fourth argument.
                        if (rowType == "link")
                        {
                            var label = tr["Text"];
                            var subTitle = tr["Title"].ToString();

                            this.itemsView.PopulateData(subTitle, "", label, rowType);
                        }
                        else
                        {
                            var plot = tr["Plot"];
                            var title = tr["Title"].ToString();

                            this.itemsView.PopulateData(title, "", plot, "");

                        }
                    }
                }

            }

        }
        #endregion
    }
}
