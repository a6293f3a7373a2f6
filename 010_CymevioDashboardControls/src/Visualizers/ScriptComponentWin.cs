/*
 * Runs a stored script for a dashboard item and shows each result as an entry in a docked
 * ItemsControlWin. LoadVisualizer reads the script engine's executable path from configuration, so
 * it has to run before _VisualizeItem. _VisualizeItem loads the script text, fetches the input
 * DataSets for the component's data source with the current dashboard parameters, executes the
 * script synchronously and lays out the returned tables and plots. Any exception, including a
 * missing component, is reported through ShowError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Cymevio.Business.Framework;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine;
using Cymevio.Board.Core.Logic;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    [Designer(typeof(ScriptComponentDesigner))]
    public class ScriptComponentWin : BaseComponent
    {
        public ItemsControlWin itemsView;

        public PictureBox ImgBox { get; set; }

        private string exePath = "";
        private System.ComponentModel.IContainer components = null;

        public ScriptComponentWin()
        {
            InitializeComponent();
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            
        }

        public void LoadVisualizer2()
        {
            

        }

        public override void LoadVisualizer()
        {
            IConfigService configService = ifsp.GetService<IConfigService>();

            // The key is the module name followed by "ExePath"; until LoadVisualizer runs, exePath
            // stays empty.
            exePath = configService.GetValue(comp.ModuleName + "ExePath");
        }
        
        protected override void _VisualizeItem(bool designMode)
        {
            try
            {
                if (comp == null)
                {
                    // Thrown inside the try block so it ends up in ShowError like any other
                    // failure.
                    throw new Exception("Could not find the query.");
                }

                if (!designMode)
                {
                    string script = ips.GetFileContent(comp.ModuleName, comp.Name);

                    Dictionary<string, string> pars = ids.GetPrameters();

                    // GetDataSetList receives the component's DataSource and the parameters; the
                    // resulting list is the script's input data.
                    List<DataSet> resultDs = ids.GetDataSetList(null, comp.DataSource, pars);

                    DataSet ds = Cymevio.Board.Core.Logic.ScriptEngineFactory.GetScriptEngine(comp.ModuleName, 
                        comp.Name, exePath, ifsp).ExecuteScriptSynch(
                        null, null, resultDs, script).ResultDataSet;

                    DataTable plotTable = ds.Tables["Plots"];
                    
                    // The item count equals the plot rows plus every table except Outputs, Errors
                    // and Plots. Example: tables Outputs, Errors, Plots with 2 rows, A and B give
                    // 2 + 2 = 4.
                    int dataSetCount = plotTable != null ? plotTable.Rows.Count : 0;
                    foreach (DataTable dtt in ds.Tables)
                    {
                        if (dtt.TableName == "Outputs" || dtt.TableName == "Errors" || dtt.TableName == "Plots")
                        {
                            continue;
                        }
                        else
                        {
                            dataSetCount++;
                        }
                    }

                    itemsView.BorderStyleAsStr = comp.Border.ToString();
                    // The border style is set before Init, and Init receives the final count
                    // before any PopulateData call.
                    itemsView.Init(dataSetCount);

                    // Data tables are added in the DataSet's table order, before all plots.
                    foreach (DataTable dtt in ds.Tables)
                    {
                        if (dtt.TableName == "Outputs" || dtt.TableName == "Errors" || dtt.TableName == "Plots")
                        {
                            continue;
                        }

                        itemsView.PopulateData(dtt);
                    }

                    if (plotTable != null)
                    {
                        foreach (DataRow dr in plotTable.Rows)
                        {
                            // Each Plots row must have plot and title columns; the plot object is
                            // passed on unconverted.
                            object plot = dr["plot"];
                            string title = dr["title"].ToString();

                            itemsView.PopulateData(title, plot);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ShowError(e);
            }
        }

        void imgBox_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ShowInfo("Loading...", 100);
            StopProgress();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.itemsView = new ItemsControlWin();
            this.SuspendLayout();
            // 
            // itemsView
            // 
            this.itemsView.Dock = DockStyle.Fill;
            this.itemsView.Location = new System.Drawing.Point(0, 0);
            this.itemsView.Name = "itemsView";
            this.itemsView.Size = new System.Drawing.Size(660, 382);
            this.itemsView.TabIndex = 0;
            // 
            // ScriptComponentWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.itemsView);
            this.Name = "ScriptComponentWin";
            this.Size = new System.Drawing.Size(660, 382);
            this.ResumeLayout(false);
        }
    }

    public class ScriptComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            ScriptComponentWin control = (ScriptComponentWin)comp;

            // InitializeComponent does not create ImgBox, so it is exposed to the designer only
            // when something has assigned it.
            if (control.ImgBox != null)
            {
                EnableDesignMode(control.ImgBox, "ImgBox");
            }
        }

    }
}
