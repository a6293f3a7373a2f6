/*
 * Displays a pivot result DataTable in a PivotDataGridView and passes the same table to report,
 * data-export and Excel-export actions. Init must run first so the service provider and database
 * provider are set. BindData then builds one grid column per result column and keeps the table in
 * pivotData, which ReportData and ExportData read. ResetDataView clears both the table and the
 * grid so that a new pivot can be bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Table.Core.Cross;
using System.Linq;
using Cymevio.Common.Office;
using Cymevio.Common.Office.Excel;

namespace Cymevio.Business.Table.Controls
{
    public partial class PivotTableViewer : BaseTableDataView
    {
        #region *** Variables ***

        /// <summary>
        /// The last bound pivot result. It is null after ResetDataView and before the first
        /// BindData with non-null arguments, and report and export read from it.
        /// </summary>
        public DataTable pivotData;
        public int pivotColumnCOunt = 1;
        public int pivotRowCOunt = 1;

        public IFrameworkServiceProvider ifsp;

        public DatabaseProvider provider;

        #endregion

        public PivotTableViewer()
        {
            InitializeComponent();

            dataGrid.AllowUserToAddRows = false;
            dataGrid.AutoGenerateColumns = false;
        }

        #region *** Functions ***



        public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp)
        {
            this.ifsp = ifsp;
            this.provider = provider;
            // The base class has its own provider field, and ExportData reads it through
            // base.provider, so both fields are set.
            base.provider = provider;
        }

        public void ResetDataView()
        {
            pivotData = null;
            dataGrid.DataSource = null;
        }

        public void BindData(DataTable pivotData, PivotTableDefinition ptDef)
        {
            if (pivotData == null || ptDef == null)
                return;

            dataGrid.RowTemplate.Height = ptDef.DataField.Height;

            dataGrid.PivotTableDefinition = ptDef;
            dataGrid.PivotColumnFieldsCount = ptDef.ColumnFields.Count();
            dataGrid.PivotRowFieldsCount = ptDef.RowFields.Count();
            
            // AutoGenerateColumns is off, so the columns are rebuilt on every bind. AddRange
            // appends, so without Clear the previous pivot's columns would stay.
            dataGrid.Columns.Clear();
            PivotTableColumn[] columns = new PivotTableColumn[pivotData.Columns.Count];
            for (int i = 0; i < pivotData.Columns.Count; i++)
            {
                DataColumn col = pivotData.Columns[i];
                PivotTableColumn dc = new PivotTableColumn(ptDef);

                dc.DataPropertyName = col.ColumnName;

                columns[i] = dc;

                // The leading result columns take their widths from the row fields in order. With
                // 2 row fields and 5 result columns, columns 0 and 1 get the widths of
                // RowFields[0] and RowFields[1], and the other 3 keep the default width.
                if (i < dataGrid.PivotRowFieldsCount)
                {
                    dc.Width = ptDef.RowFields[i].Width;
                }
            }
            dataGrid.Columns.AddRange(columns);

            this.pivotData = pivotData;
            dataGrid.DataSource = pivotData;
        }


        public void ReportData()
        {
            // Report Manager
            reportService = ifsp.GetService<IReportService>();

            base.ReportData(pivotData, reportService);
        }



        public void ExportData()
        {
            // Message Box
            ims = ifsp.GetService<IMessageService>();

            DbTable dbTable = new DbTable();
            // The export dialog receives a table object named after the pivot result's TableName.
            dbTable.Name = pivotData.TableName;

            Common.Shared.Win.DataExportDialog.Show(base.mainService, base.provider, pivotData, dbTable, ims);
        }


        public void ExportToExcel()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {

                // A missing Excel installation is thrown as an exception so that the catch block
                // shows it through the message service.
                if (DataGridViewExporter.IsExcelInstalled == false)
                    throw new Exception("Could not export data. Microsoft Excel is not installed!");

                if (DataGridViewExporter.IsExcelInstalled)
                {
                    DataGridViewExporter dgvExporter = new DataGridViewExporter(dataGrid, true);
                    Worksheet worksheet = dgvExporter.ToExcel();
                    worksheet.IsApplicationVisible = true;
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            // This line runs after success and after a handled error, because every exception is
            // caught above.
            Cursor.Current = Cursors.Default;
        }

        #endregion
    }
}
