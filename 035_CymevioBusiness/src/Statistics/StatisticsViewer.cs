/*
 * Work control that shows a statistics definition as a computed summary table. InitControl takes
 * the definition from its hint and hands it, with the database provider, to the
 * StatisticsDataView. It then calls BindData, which rebuilds the table through StatisticsQuery;
 * the Refresh button repeats that, and the export buttons pass straight through to the view.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Query;
using Cymevio.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Table;
using DevComponents.DotNetBar;

namespace Cymevio.Business.Statistics
{
    public partial class StatisticsViewer : BaseWorkControl
    {
        readonly StatisticsQuery pvt = new StatisticsQuery();

        private DataTable dataSource;
        private bool edit;
        private IProjectService ips;

        private StatisticsData pview;
        private IContainer components = null;


        public StatisticsViewer()
        {
            InitializeComponent();
        }

        public override void InitControl(Form parent,
            ConnectionData cd,
            DockContainerItem docItem,
            IFrameworkServiceProvider ifsp,
            Object hint)
        {
           
           // Base initialisation runs before the project service and the definition are read.
           base.InitControl(parent,cd,docItem, ifsp, hint);
           
           this.ips = ifsp.GetService<IProjectService>();
           
            // The hint must be a StatisticsData; any other type makes the cast throw.
            pview = (StatisticsData)hint;

            powerViewer.Init(provider, ifsp,pview);
            this.edit = false;

            BindData();
        }

        /// <summary>
        /// Queries the database again on every call, so Refresh shows current data. Failures are
        /// reported in an error dialog instead of being thrown to the caller.
        /// </summary>
        public void BindData()
        {
            try
            {
                DataTable table = this.pvt.GetStatisticsData(provider,this.pview);
                // Keeps the latest table in addition to passing it to the view.
                dataSource = table;
                powerViewer.BindData(table, pview);
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            BindData();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            powerViewer.ExportData();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            powerViewer.ReportData();
        }

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            powerViewer.ExportToExcel();
        }

       

    }
}
