/*
 * Shows a pivoted DataTable in a CrossDataGridView and passes that same table to the base class
 * for reporting, to an export dialog, or to an Excel exporter built over the grid. Init has to run
 * before ExportData, because it stores the service provider that ExportData uses. BindData
 * rebuilds the grid's columns from the table and the pivot definition. ResetDataView clears both
 * the stored table and the grid binding. The constructor stops the grid from adding blank rows or
 * generating its own columns, so only the columns built in BindData appear.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using Cymevio.Table.Core.Cross;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Object;
using Cymevio.Database.Data;
using Cymevio.Common.Utility;

using Cymevio.Common.Office;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Objects;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Provider;


namespace Cymevio.Table.Core.Controls
{
    public class CrossTableViewer : BaseTableDataView
    {
        public IFrameworkServiceProvider ifsp;

        public DataTable pivotData;

        public DatabaseProvider provider;

        private IContainer components;

        private CrossDataGridView dataGrid;

        public int pivotColumnCOunt = 1;

        public int pivotRowCOunt = 1;
        public CrossTableViewer()
        {
            this.InitializeComponent();
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AutoGenerateColumns = false;
        }

        public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp)
        {
            this.ifsp = ifsp;
            this.provider = provider;
            // Both this class's provider field and the base class's field are set, because
            // ExportData passes base.provider to the export dialog while the public field serves
            // other callers.
            base.provider = provider;
        }

        public void ResetDataView()
        {
            this.pivotData = null;
            this.dataGrid.DataSource = null;
        }

        /// <summary>
        /// If either argument is null, nothing changes and any earlier binding stays in place.
        /// </summary>
        public void BindData(DataTable pivotData, PivotTableDefinition ptDef)
        {
            bool flag = pivotData == null || ptDef == null;
            if (!flag)
            {
                this.dataGrid.RowTemplate.Height = ptDef.DataField.Height;
                this.dataGrid.PivotTableDefinition = ptDef;
                // The row and column field counts go to the grid before the columns are rebuilt,
                // and the loop below reads PivotRowFieldsCount from the grid.
                this.dataGrid.PivotColumnFieldsCount = Enumerable.Count<ColumnHeaderField>(ptDef.ColumnFields);
                this.dataGrid.PivotRowFieldsCount = Enumerable.Count<Pivot.RowHeaderField>(ptDef.RowFields);
                this.dataGrid.Columns.Clear();
                CrossTableColumn[] array = new CrossTableColumn[pivotData.Columns.Count];
                for (int num = 0; num < pivotData.Columns.Count; num++)
                {
                    DataColumn dataColumn = pivotData.Columns[num];
                    CrossTableColumn crossTableColumn = new CrossTableColumn(ptDef);
                    crossTableColumn.DataPropertyName = dataColumn.ColumnName;
                    array[num] = crossTableColumn;
                    // Only the leading columns, one per row field, take a width from the
                    // definition; with two row fields, columns 0 and 1 get the widths of
                    // RowFields[0] and RowFields[1], and the other columns keep the default.
                    bool flag2 = num < this.dataGrid.PivotRowFieldsCount;
                    if (flag2)
                    {
                        crossTableColumn.Width = ptDef.RowFields[num].Width;
                    }
                }
                // All columns are added in one call before DataSource is set, so each is already
                // matched to its table column by DataPropertyName when binding happens.
                this.dataGrid.Columns.AddRange(array);
                this.pivotData = pivotData;
                this.dataGrid.DataSource = pivotData;
            }
        }

        public void ReportData()
        {
            base.ReportData(this.pivotData);
        }

        /// <summary>
        /// Needs a table stored by BindData, because the DbTable handed to the dialog is named from
        /// pivotData.
        /// </summary>
        public void ExportData()
        {
            ims = ifsp.GetService<IMessageService>();
            var table1 = new DbTable();
            table1.Name = this.pivotData.TableName;
            DataExportDialog.Show(base.mainService, base.provider, this.pivotData, table1, ims);
        }

        /// <summary>
        /// Shows a wait cursor while the grid, as currently displayed, is sent to Excel, and leaves
        /// the Excel application visible. Any exception, including the one thrown when Excel is
        /// missing, is shown through the message service before the cursor is restored.
        /// </summary>
        public void ExportToExcel()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                bool isExcelInstalled = AbstractDataGridViewExporter.IsExcelInstalled;
                if (!isExcelInstalled)
                {
                    throw new Exception("Could not export data. Microsoft Excel is not installed!");
                }
                isExcelInstalled = AbstractDataGridViewExporter.IsExcelInstalled;
                if (isExcelInstalled)
                {
                    new DataGridViewExporter(this.dataGrid, true).ToExcel().IsApplicationVisible = true;
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            bool flag = disposing && this.components != null;
            if (flag)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills the control, its headers size themselves, and all cells share one
        /// left-aligned, non-wrapping default style.
        /// </summary>
        private void InitializeComponent()
        {
            var cellStyle = new DataGridViewCellStyle();
            this.dataGrid = new CrossDataGridView();
            ((ISupportInitialize)this.dataGrid).BeginInit();
            base.SuspendLayout();
            this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGrid.DefaultCellStyle = cellStyle;
            this.dataGrid.Dock = DockStyle.Fill;
            this.dataGrid.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(633, 451);
            this.dataGrid.TabIndex = 3;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.dataGrid);
            base.Name = "CrossTableViewer";
            base.Size = new System.Drawing.Size(633, 451);
            ((ISupportInitialize)this.dataGrid).EndInit();
            base.ResumeLayout(false);
        }
    }
}
