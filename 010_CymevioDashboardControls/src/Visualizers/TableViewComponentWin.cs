/*
 * WinForms dashboard visualizer that shows the first table of a data set in a TableDataView docked
 * to fill the control. InitControl hands the services to the grid and keeps the dashboard item as
 * a DataSetDComponent. Outside design mode, _VisualizeItem asks ids for a data set with the
 * current parameters, named by comp.Name or else projItem.DataSource. It passes the first table to
 * VisualizeData, which fills the grid and stops progress. Any exception raised while loading is
 * caught and shown through ShowError.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Access;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// TableViewDesigner exposes the inner grid so it can be edited on the design surface.
    /// </summary>
    [System.ComponentModel.Designer(typeof(TableViewDesigner))]
    public class TableViewComponentWin : BaseComponent
    {
        private readonly ThreadInfo ti = new ThreadInfo();
        private BaseDComponent basecomp = null;
        private DataProvider dataProvider;
        DataSetDComponent qcomp;
        private System.ComponentModel.IContainer components;

        public TableViewComponentWin()
        {
            InitializeComponent();
        }

        public TableViewComponentWin(BaseDComponent bdc)
        {
            InitializeComponent();
            // qcomp stays null when bdc is not a DataSetDComponent; _VisualizeItem then reports
            // that the query could not be found.
            qcomp = bdc as DataSetDComponent;

            // Fills the grid with an empty table of two columns, Id and Name, through an Access
            // provider, before any real data is loaded.
            var table = new DataTable("Design");
            table.Columns.Add("Id");
            table.Columns.Add("Name");

            DatabaseProvider ss = new MsAccessProvider();
            DataGridView.PopulateData(table, "", ss);
        }

        public TableDataView DataGridView { get; private set; }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent basecomp)
        {
            DataGridView.InitControl(ifsp, null, mainService, null, null);
            base.InitControl(dbService, ips, mainService, ifsp, basecomp);
            // Also set here, so a control built with the parameterless constructor gets its query
            // component as well.
            qcomp = basecomp as DataSetDComponent;

            this.basecomp = basecomp;

            DataGridView.InitControl(ifsp, null, mainService, null, null);
        }

        protected override void _VisualizeItem(bool designMode)
        {
            try
            {
                // This check runs in design mode too, so a missing DataSetDComponent shows an
                // error even when no data would be fetched.
                if (qcomp == null)
                {
                    throw new Exception("Could not find the query.");
                }

                ShowInfo("Loading Data...", 10);

                ShowInfo("Loading Data...", 40);

                var error = string.Empty;

                if (!designMode)
                {
                    var parameter = ids.GetPrameters();
                    // An empty component name falls back to the project item's data source.
                    var name = comp.Name != string.Empty ? comp.Name : projItem.DataSource;

                    // If the returned object is not a DataSetEx, the cast throws and the catch
                    // below shows the error.
                    var data = (DataSetEx)ids.GetDataSet(name, parameter, designMode);

                    if (error.Length > 0)
                    {
                        throw new Exception(error);
                    }

                    // Only the first table is shown; a data set with no tables leaves the grid as
                    // it was.
                    if (data.Tables.Count > 0)
                    {
                        VisualizeData(this, data.Tables[0], null);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex);
            }
        }

        private void VisualizeData(Object source, Object result, Exception exp)
        {
            var data = result as DataTable;
            // A result that is not a DataTable is shown as text at 100 percent, and progress is
            // not stopped on that path.
            if (data == null)
            {
                this.ShowInfo(result.ToString(), 100);
                return;
            }

            this.ShowInfo("Loading data...", 90);

            // Unlike the constructor, this passes no provider.
            this.DataGridView.PopulateData(data, string.Empty, null);

            this.ShowInfo("Loading data...", 100);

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

        /// <summary>
        /// Builds the grid docked to fill a 459 by 355 control, inside SuspendLayout and
        /// ResumeLayout so the settings are laid out in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.DataGridView = new TableDataView();
            this.SuspendLayout();

            this.DataGridView.Dock = DockStyle.Fill;
            this.DataGridView.Location = new System.Drawing.Point(0, 0);
            this.DataGridView.Name = "DataGridView";
            this.DataGridView.Size = new System.Drawing.Size(459, 355);
            this.DataGridView.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.DataGridView);
            this.Name = "DbTableVisControl";
            this.Size = new System.Drawing.Size(459, 355);
            this.ResumeLayout(false);
        }
    }
}
