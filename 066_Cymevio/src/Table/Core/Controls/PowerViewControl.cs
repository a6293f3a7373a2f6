/*
 * Displays a DataTable in a SuperGrid using a PowerView's display settings, and shows only the
 * table columns that the view lists. The bound table is kept so it can be handed to the base class
 * for reporting or to an export dialog. Init must be called first: it stores the providers and the
 * view, points dataGrid at the SuperGrid's primary grid, and turns off automatic column
 * generation. BindData clears any earlier binding through ResetDataView and rebuilds the columns
 * inside paired begin and end updates. It then stores the table in powertable for ReportData and
 * ExportData.
 */
using System;
using System.Data;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


using DevComponents.DotNetBar.SuperGrid;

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
    public class PowerViewControl : BaseTableDataView
    {
        public GridPanel dataGrid;

        public IFrameworkServiceProvider ifsp;

        public PowerView pview;

        public DataTable powertable;

        private IContainer components;

        public SuperGridControl superGrid;

        public PowerViewControl()
        {
            this.InitializeComponent();
        }

        public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp, PowerView pview)
        {
            this.ifsp = ifsp;
            base.provider = provider;
            this.pview = pview;
            // dataGrid is an alias for the primary grid, and BindData sets DataSource and ends the
            // data update through it, so this assignment must come before any BindData call.
            this.dataGrid = this.superGrid.PrimaryGrid;
            this.superGrid.PrimaryGrid.AutoGenerateColumns = false;
            this.superGrid.PrimaryGrid.Columns.Clear();
        }

        public void ResetDataView()
        {
            this.powertable = null;
            this.superGrid.PrimaryGrid.DataSource = null;
        }

        /// <summary>
        /// A null table is ignored and the current binding stays. All layout settings come from the
        /// pview argument, not from the view stored by Init.
        /// </summary>
        public void BindData(DataTable table, PowerView pview)
        {
            bool flag = table == null;
            if (!flag)
            {
                // The grid is unbound first, so no data is attached while its columns are being
                // replaced.
                this.ResetDataView();
                this.superGrid.BeginUpdate();
                this.superGrid.PrimaryGrid.BeginDataUpdate();
                this.superGrid.PrimaryGrid.Columns.Clear();
                this.superGrid.PrimaryGrid.DefaultRowHeight = pview.RowHeight;
                this.superGrid.PrimaryGrid.ShowRowGridIndex = pview.ShowRowGridIndex;
                this.superGrid.PrimaryGrid.ShowRowHeaders = pview.ShowRowHeaders;
                this.superGrid.PrimaryGrid.Caption.Visible = pview.TitleVisible;
                this.superGrid.PrimaryGrid.Footer.Visible = pview.FooterVisible;
                // The view's grid-line value is mapped to the SuperGrid enum by its name, ignoring
                // case, so both enums need a member with the same name; otherwise Enum.Parse
                // throws.
                this.superGrid.PrimaryGrid.GridLines = (DevComponents.DotNetBar.SuperGrid.GridLines)Enum.Parse(typeof(DevComponents.DotNetBar.SuperGrid.GridLines), pview.GridLines.ToString(), true);
                // Columns follow table order, and every ColumnInfo whose FieldName matches a table
                // column (ignoring case) adds one GridColumn. A table with Id, Name and Price,
                // shown through a view that lists name and price, displays Name and Price under
                // the table's own spelling and leaves Id hidden.
                for (int num = 0; num < table.Columns.Count; num++)
                {
                    DataColumn dataColumn = table.Columns[num];
                    foreach (ColumnInfo columnInfo in pview.Columns)
                    {
                        bool flag2 = columnInfo.FieldName.Equals(dataColumn.ColumnName, StringComparison.OrdinalIgnoreCase);
                        if (flag2)
                        {
                            var gc = new GridColumn();
                            gc.DataPropertyName = dataColumn.ColumnName;
                            gc.HeaderText = dataColumn.ColumnName;
                            gc.Name = dataColumn.ColumnName;
                            // Setting both gradient colors to the same value gives each cell a
                            // solid background.
                            gc.CellStyles.Default.Background.Color1 = columnInfo.BackColor;
                            gc.CellStyles.Default.Background.Color2 = columnInfo.BackColor;
                            gc.CellStyles.Default.Font = columnInfo.Font;
                            gc.CellStyles.Default.TextColor = columnInfo.ForeColor;
                            this.superGrid.PrimaryGrid.Columns.Add(gc);
                        }
                    }
                }
                this.powertable = table;
                this.dataGrid.DataSource = table;
                // The two updates opened above are closed in reverse order, after the data source
                // has been attached.
                this.dataGrid.EndDataUpdate();
                this.dataGrid.EnsureVisible();
                this.superGrid.EndUpdate();
            }
        }

        public void ReportData()
        {
            base.ReportData(this.powertable);
        }

        public void ExportData()
        {
            ims = ifsp.GetService<IMessageService>();
            var table1 = new DbTable();
            table1.Name = this.powertable.TableName;
            DataExportDialog.Show(base.mainService, base.provider, this.powertable, table1, ims);
        }

        /// <summary>
        /// Shows a wait cursor while checking that Excel is available. When it is not, the thrown
        /// exception is reported through the message service, and the cursor is restored either
        /// way.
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
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void superGrid_Click(object sender, EventArgs e)
        {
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
        /// The SuperGrid fills the control, uses alternate column styling, and sends its Click
        /// event to superGrid_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.superGrid = new SuperGridControl();
            base.SuspendLayout();
            this.superGrid.Dock = DockStyle.Fill;
            this.superGrid.FilterExprColors.SysFunction = Color.DarkRed;
            this.superGrid.LicenseKey = "<SUPERGRID-LICENSE-KEY>";
            this.superGrid.Location = new Point(0, 0);
            this.superGrid.Name = "superGrid";
            this.superGrid.PrimaryGrid.UseAlternateColumnStyle = true;
            this.superGrid.Size = new Size(633, 451);
            this.superGrid.TabIndex = 0;
            this.superGrid.Text = "superGrid";
            this.superGrid.Click += new EventHandler(this.superGrid_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.superGrid);
            base.Name = "PowerViewViewer";
            base.Size = new Size(633, 451);
            base.ResumeLayout(false);
        }
    }
}
