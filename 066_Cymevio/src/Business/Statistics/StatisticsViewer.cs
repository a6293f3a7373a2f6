/*
 * Hosts the statistics summary view: BindData stores the statistics definition, finds its source
 * table in the given DataSet and hands the table computed by StatisticsQuery to the grid control.
 * The toolbar buttons recompute from the stored table or export the current result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Statistics.Data;

namespace Cymevio.Business.Statistics
{
    public partial class StatisticsViewer: BaseWorkControlWin
    {
        private DataTable dataSource; 
        private bool edit;
        /// <summary>
        /// One query object is reused for every computation.
        /// </summary>
        private readonly StatisticsQuery pvt = new StatisticsQuery();
        private StatisticsData stsData;
        private DataSet ds;
        private DataTable table;



        
        public StatisticsViewer()
        {
            InitializeComponent();
        }


        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem, IFrameworkServiceProvider ifsp,
            ProjectItem pitem, object hint)
        {
            InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
            // The edit flag is cleared each time the control is initialised.
            edit = false;
        }

        public void BindData(StatisticsData pview,
            DataSet ds)
        {
            
            // stsData must be set before the table overload runs, because ComputeStatistics reads
            // the definition from it.
            stsData = pview;
            powerViewer.Init(provider,ifsp, pview); 
            this.ds = ds;

            DataSetEx dsEx = ds as DataSetEx;
            if (dsEx != null)
                SetDataProvider(dsEx.Provider);

            // The DataSet indexer gives null for an unknown table name; ComputeStatistics then
            // throws unless SourceTable is empty, and the catch below shows that error.
            DataTable table = ds.Tables[pview.SourceTable];
            BindData(table);
        }

        public void BindData(DataTable table)
        {
            // The table is kept so that Refresh can recompute from it later.
            this.table = table;
            try
            {
                dataSource = pvt.ComputeStatistics(table, stsData);
                powerViewer.BindData(dataSource, stsData);
            }
            catch(Exception ex)
            {
                // On error, dataSource keeps its previous result because the assignment above
                // never ran.
                ims.ShowErrorDialog(ex);
            }
        }
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Recomputes from the same table object, so changes to its rows since the last binding
            // appear in the result.
            BindData(table);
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

        }
    }

    public enum CumulativeStatisticsTableFormat
    {
        EachDatapoint,
        EachDatapointOnce
    }
    public enum StatisticsTableSortOrder { Value_Ascending, Value_Descending, Frequency_Ascending, Frequency_Descending, None }
    public enum TextAnalyzeMode { AllCharacters, NoNumerals, NoSpecialCharacters, LettersOnly, NumeralsOnly, SpecialCharactersOnly, Words };
}
