/*
 * Hosts a pivot table as a work control. The PivotTableDefinition arrives as the hint in
 * InitControl, the source rows are loaded from a table or a query, and a PivotTableQuery turns
 * them into a pivot result. Progress events from the query feed the info control, which is brought
 * to the front while pivoting. The finished event brings the viewer back to the front, binds the
 * result and shows its size. Toolbar buttons rerun the pivot or forward report and export requests
 * to the embedded viewer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Database.Shared;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using DevComponents.DotNetBar;
using Cymevio.Business.Framework;

using Cymevio.Table.Core.Cross;
using System.Linq;

namespace Cymevio.Business.Table.Controls
{
    public partial class PivotTableViewerControl : BaseWorkControl
    {
        #region *** Variables ***

        private DataTable dataSource;

        private bool edit;

        IProjectService ips;

        PivotTableDefinition ptDef;

        private readonly PivotTableQuery pvt = new PivotTableQuery();

        DataTable pivotData;

        #endregion

        public PivotTableViewerControl()
        {
            InitializeComponent();

            // The handlers are attached once, so every DoPivotData call reports progress and
            // completion through them.
            pvt.OnWorkEvent += pvt_OnWorkEvent;
            pvt.OnFinishedEvent += pvt_OnFinishedEvent;
        }

        #region *** Functions ***

        public override void InitControl(Form parent, ConnectionData cd, DevComponents.DotNetBar.DockContainerItem docItem, IFrameworkServiceProvider ifsp, Object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);

            ips = ifsp.GetService<IProjectService>();

            // Context
            ptDef = (PivotTableDefinition)hint;

            provider = this.provider;
            dataGrid.Init(provider, ifsp);

            // The first binding runs with edit false, so a definition without row or column fields
            // shows an error instead of returning silently.
            edit = false;

            BindData();
        }


        void pvt_OnFinishedEvent(object source, DataTable pivotData, string msg, Exception exp)
        {
            dataGrid.BringToFront();
            this.pivotData = pivotData;

            // Binding runs even when an exception is reported. The viewer ignores a null result,
            // which leaves the grid as ResetDataView cleared it.
            dataGrid.BindData(pivotData, ptDef);

            if (pivotData != null)
                lbInfo.Text = pivotData.Rows.Count + "x" + pivotData.Columns.Count;

            if (exp != null)
                ims.ShowErrorDialog(exp);
        }

        void pvt_OnWorkEvent(object source, DataTable pivotData, 
            int step, string msg)
        {
            infoControl.DoProgress(msg, step);
        }

        public void BindData()
        {
            // With no definition this empty table is kept, and the overload below stores the null
            // definition and returns at once.
            DataTable dataSource = new DataTable("Data");

            if (ptDef != null && ptDef.UseTableAsSource)
                dataSource = mainService.GetDataTable(ptDef.SourceTable, provider); 
            else if (ptDef != null)
                dataSource = provider.ExecuteQuery(ptDef.SourceQuery);

            this.dataSource = dataSource;
            BindData(this.dataSource, ptDef, edit);
        }

        public void BindData(DataTable dataSource, PivotTableDefinition ptDef, bool edit)
        {
            this.ptDef = ptDef;

            if (ptDef == null)
                return;

            // Row fields and column fields are checked the same way. With edit false an empty list
            // shows an error; with edit true it returns without a message. A missing data field or
            // an empty field name always returns without a message.
            if (!edit && ptDef.RowFields.Count == 0)
            {
                ims.ShowErrorDialog("Row fields could not be empty.");
                return;
            }

            if (ptDef.RowFields.Count == 0)
                return;

            if (!edit && ptDef.ColumnFields.Count == 0)
            {
                ims.ShowErrorDialog("Column fields could not be empty.");
                return;
            }

            if (ptDef.ColumnFields.Count == 0)
                return;

            if (ptDef.DataField == null || ptDef.DataField.FieldName == String.Empty)
                return;

            dataGrid.pivotRowCOunt = ptDef.RowFields.Count;
            dataGrid.pivotColumnCOunt = ptDef.ColumnFields.Count;
            
            // The old result is dropped and the info control is shown before the pivot starts, so
            // progress is visible instead of stale data.
            dataGrid.ResetDataView();
            infoControl.BringToFront();

            pvt.DoPivotData(dataSource, ptDef.DataField.FieldName, ptDef.Aggregate, ptDef.SubTotal,
                ptDef.GetAsStringArray(ptDef.RowFields), ptDef.GetColumnsAsStringArray(ptDef.ColumnFields), ptDef.ExcelHeader);
        }

        #endregion

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the source rows before pivoting, so changes in the source table or query
            // appear.
            BindData();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            dataGrid.ExportData();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            dataGrid.ReportData();
        }

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            dataGrid.ExportToExcel();
        }
    }
}
