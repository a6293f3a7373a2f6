/*
 * A WinForms base control for browsing table data. It holds the loaded DataTable and a second
 * table, dataTableCopy, which holds the current filtered or searched result. Around them it offers
 * paging, row deletion, clipboard copy, reports, BLOB saving and visualizer dialogs. Loading goes
 * through DbProvider into a DataDocument that is passed to the virtual InternalPopulateData.
 * Paging only moves Start and calls the virtual PageData, and filtering or searching replaces
 * dataTableCopy and calls the virtual SetFilteredData. These base versions are empty, so overrides
 * supply what is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Gui;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.Visualizer;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class BaseTableDataView : BaseDataViewer, IDataView
    {

        /// <summary>
        /// Composite format for the row counter; with a comma group separator, 12345 formats as
        /// "Rows:12,345".
        /// </summary>
        public static readonly string rowsCountStr = "Rows:{0:n0}";

        /// <summary>
        /// Passed to the provider when building and loading queries; a DbView here makes
        /// SelectAndPopulateData load without a row limit.
        /// </summary>
        public DbObject CurrentData = null;

        private ChartVisualizerDialog cvd = null;

        public DataDocument dataDoc;

        public bool dataEdit;

        /// <summary>
        /// The table as loaded. Filtering and searching read from it but never change it, so a
        /// reset can fall back to it.
        /// </summary>
        public DataTable dataTable;

        /// <summary>
        /// The table that statistics use and that filtering and searching replace. InitData and an
        /// empty search make it the very same instance as dataTable.
        /// </summary>
        public DataTable dataTableCopy;

        public List<DbObject> DbDataItems;

        public FilterSettings filterSettins;

        public bool isFiltered;

        /// <summary>
        /// Falls back to Finite whenever InitData gets no provider.
        /// </summary>
        public PagingStyle Paging = PagingStyle.Finite;

        private StaVisualizerDialog stavd = null;

        private Timer timerRealTimeData;

        public string currentTableName { get; set; } = String.Empty;

        public string currentSchemaName { get; set; } = String.Empty;

        /// <summary>
        /// Row number passed to DataSelectForm as its starting value, then updated to the chosen
        /// Start.
        /// </summary>
        public int IndexToGo = 1;

        /// <summary>
        /// Only the text after the first colon is sent to the provider when paging through
        /// SelectAndPopulateData.
        /// </summary>
        public string QueryCommand = String.Empty;

        /// <summary>
        /// Row where the current page begins; First sets it to 1, and Next and Back move it by
        /// Count.
        /// </summary>
        public int Start = 1;

        /// <summary>
        /// Page size used by the paging methods and as the row limit for ordinary tables.
        /// </summary>
        public int Count = 1000;

        /// <summary>
        /// Read by SearchData's row loop on each pass, so setting it to true while a search runs
        /// ends the loop early.
        /// </summary>
        public bool stopSearh = false;

        private IContainer components = null;

        public BaseTableDataView() => InitializeComponent();

        /// <summary>
        /// Requires EnableTimer to have run first, since the timer is only created there.
        /// </summary>
        public void TimerInterval(int interval)
        {
            timerRealTimeData.Interval = interval;
        }

        public void EnableTimer(bool enable)
        {
            // The timer is created on first use with a 3000 ms interval and starts disabled, so
            // creating it never triggers a refresh by itself.
            if (timerRealTimeData == null)
            {
                timerRealTimeData = new Timer();
                timerRealTimeData.Enabled = false;
                timerRealTimeData.Interval = 3000;
                timerRealTimeData.Tick += timerRealTimeData_Tick;
            }

            timerRealTimeData.Enabled = enable;
        }

        /// <summary>
        /// Each tick calls RefreshView, which does nothing in this class.
        /// </summary>
        private void timerRealTimeData_Tick(object sender, EventArgs e)
        {
            RefreshView();
        }

        public virtual void RefreshView()
        {
        }

        public virtual void DisposeResources()
        {
            // The Tick handler is removed before disposal, so a pending tick cannot call
            // RefreshView on a disposed view.
            if (timerRealTimeData != null)
            {
                timerRealTimeData.Enabled = false;
                timerRealTimeData.Tick -= timerRealTimeData_Tick;
                timerRealTimeData.Dispose();
            }

            if (dataTable != null)
            {
                dataTable.Dispose();
                dataTable = null;
            }

            if (dataTableCopy != null)
            {
                dataTableCopy.Dispose();
                dataTableCopy = null;
            }
        }

        /// <summary>
        /// Both fields end up pointing to the same table object, so until a filter or search runs,
        /// statistics see exactly the loaded data.
        /// </summary>
        public virtual void InitData(DatabaseProvider provider, DataTable dataTable)
        {
            Paging = provider != null ? provider.PagingStyle : PagingStyle.Finite;

            this.dataTableCopy = dataTable;

            this.dataTable = dataTable;

            DbProvider = provider;
        }

        protected void SelectAndPopulateData(int _start, int _count)
        {
            if (DbProvider == null)
            {
                return;
            }

            try
            {
                // IndexOf returns -1 when there is no colon, so the whole command is used;
                // "x:SELECT 1" becomes "SELECT 1".
                var queryTxt = QueryCommand.Substring(QueryCommand.IndexOf(':') + 1);

                // Views are loaded from _start with int.MaxValue as the count, so _count is
                // ignored for them.
                if (CurrentData is DbView)
                {
                    dataDoc = DbProvider.LoadData(CurrentData, DataViewStyle.View, currentSchemaName, currentTableName,
                        queryTxt, _start, int.MaxValue);
                }
                else
                {
                    dataDoc = DbProvider.LoadData(CurrentData, DataViewStyle.View, currentSchemaName, currentTableName,
                        queryTxt, _start, _count);
                }

                InternalPopulateData(dataDoc);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The names are stored before the load, so they stay set even if loading throws, and a
        /// repeat call with the same names then returns early.
        /// </summary>
        protected void SelectData(string schemaName, string tableName, int _start, int _count)
        {
            // Nothing reloads when the same table name in the same schema is selected again,
            // whatever its case.
            if (currentTableName.Equals(tableName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(currentSchemaName, schemaName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            currentTableName = tableName;
            currentSchemaName = schemaName;

            // The cursor is reset after the catch, which also runs after an error because the
            // catch swallows the exception.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var queryTxt = DbProvider.GetSelectCmd(schemaName, tableName, null);

                var data = DbProvider.LoadEditData(schemaName, tableName, queryTxt, _start, _count);

                // The loaded table takes the plain table name, without the schema.
                data.DataTable.TableName = tableName;

                InternalPopulateData(data);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            Cursor.Current = Cursors.Default;
        }

        // The report shows through the main service; IReportService offers no members of its own.
        public void ReportData(DataTable dataTable, Cymevio.Framework.Services.IReportService reportService)
        {
            ReportData(dataTable);
        }

        /// <summary>
        /// Empty or missing tables open no report at all.
        /// </summary>
        public void ReportData(DataTable dataTable)
        {
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return;
            }

            var dt = DataSetConverterManager.ConvertNetDataTable(provider, dataTable);

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var tableName = dt.TableName;

                // Only the DataSet's name has "$" and "'" removed ("Orders$" gives "Orders");
                // ShowReport still receives the table's own name.
                tableName = tableName.Replace("$", String.Empty);

                tableName = tableName.Replace("'", String.Empty);

                // already added to dataset the table
                DataSet ds = null;
                // A DataTable can belong to one DataSet only, so an existing owner is reused
                // rather than adding the table again.
                if (dt.DataSet == null)
                {
                    ds = new DataSet(tableName);
                    ds.Tables.Add(dt);
                }
                else
                {
                    ds = dt.DataSet;
                }

                mainService.ShowReport(ds, dt.TableName, "", DbConnection);

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        protected void FilterDataViewClick()
        {
            if (dataTable == null)
            {
                return;
            }

            // Settings are created once and kept, so the filter form reopens with the previous
            // choices.
            if (filterSettins == null)
            {
                filterSettins = new FilterSettings();
            }

            // show new form 
            DataViewFilterForm.Show(this, mainService, ims, this,
                dataTable, filterSettins, fileSys);
        }

        protected virtual void InternalPopulateData(DataDocument datadoc)
        {
        }

        /// <summary>
        /// On OK the new Start is also stored in IndexToGo, so the next dialog opens at that row.
        /// </summary>
        public void GoToDataRow()
        {
            using (var frm = new DataSelectForm(IndexToGo, provider))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    Start = frm.Start;
                    Count = Start + Count;
                    IndexToGo = Start;
                    PageData();
                }
            }
        }

        /// <summary>
        /// Starts again at row 1 and rebuilds QueryCommand from the new names and CurrentData
        /// before PageData runs.
        /// </summary>
        public void ChangeTable(string schemaName, string tableName)
        {
            // Returns without doing anything when the table name and the schema are the same,
            // ignoring case.
            if (tableName.Equals(currentTableName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(currentSchemaName, schemaName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            currentTableName = tableName;
            currentSchemaName = schemaName;

            Start = 1;

            QueryCommand = DbProvider.GetSelectCmd(schemaName, tableName, CurrentData);

            PageData();
        }

        protected void CopyData(DataGridView dataGridView)
        {
            // Nothing is copied unless at least one cell is selected.
            if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    // The content format follows the grid's ClipboardCopyMode; ExternalException
                    // is raised when the clipboard cannot be opened.
                    Clipboard.SetDataObject(dataGridView.GetClipboardContent());
                }
                catch (ExternalException exp)
                {
                    ims.ShowErrorDialog(exp);
                }
            }
        }

        /// <summary>
        /// Uses column names, not header texts, each followed by a space; columns Id and Name give
        /// "Id Name ".
        /// </summary>
        protected void CopyOnlyColumnNames(DataGridView dataGridView)
        {
            var data = "";
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                data += column.Name + " ";
            }

            try
            {
                Clipboard.SetDataObject(data);
            }
            catch (ExternalException ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        ///     Delete from a datagrid view
        /// </summary>
        public void DeleteData(DataGridView dataGridView)
        {
            // Whole-row selection takes precedence; otherwise each selected cell adds its owning
            // row.
            if (dataGridView.SelectedRows.Count == 0 && dataGridView.SelectedCells.Count == 0)
            {
                return;
            }

            if (ims.ShowQuestionDialog("Do you really want to delete selected row(s)?") == NMessageBoxResult.No)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var lsToDel = new List<DataRow>();

                if (dataGridView.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in dataGridView.SelectedRows)
                    {
                        var rv = (DataRowView) row.DataBoundItem;
                        var dr = rv.Row;
                        lsToDel.Add(dr);
                    }
                }
                else
                {
                    foreach (DataGridViewCell cell in dataGridView.SelectedCells)
                    {
                        var rv = (DataRowView) cell.OwningRow.DataBoundItem;
                        var dr = rv.Row;
                        // Several selected cells in one row would otherwise list that row more
                        // than once.
                        if (!lsToDel.Contains(dr))
                        {
                            lsToDel.Add(dr);
                        }
                    }
                }

                foreach (var dr in lsToDel)
                {
                    // For MS Access the provider is called before the row is marked deleted, while
                    // the row still holds its values; for other providers the row is marked
                    // Deleted first and UpdateData sends that change.
                    if (provider != null && provider.ProviderType == ProviderType.MsAccess)
                    {
                        provider.DeleteData(dataTable, dr);

                        dr.BeginEdit();
                        dr.Delete();
                        dr.EndEdit();
                    }
                    else
                    {
                        dr.BeginEdit();
                        dr.Delete();
                        dr.EndEdit();

                        provider.UpdateData(dataTable, dr);
                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void SaveData(List<object> blobList, string ext, string filter)
        {
            try
            {
                // Only the first element is saved, and only when it is a byte array.
                if (blobList.Count == 0)
                {
                    return;
                }

                var result = blobList[0];
                if (!(result is byte[]))
                {
                    ims.ShowErrorDialog("Could not save the data. The data must be a BLOB data.");
                    return;
                }

                var bytes = (byte[]) result;

                var file = GuiUtil.SaveFile(ext, filter);
                // A file is written only when a non-empty path comes back from the save dialog.
                if (file != string.Empty)
                {
                    File.WriteAllBytes(file, bytes);

                    if (NMessageBoxResult.Yes == ims.ShowQuestionDialog("Do you want to open the file now?"))
                    {
                        // The saved path is handed to Process.Start so it opens with whatever the
                        // system has set for that file type.
                        Process.Start(file);
                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        protected void CellContentDoubleClick(object cellData)
        {
            DataVisualizerDialog.Visualize(cellData, null, this, ims);
        }

        /// <summary>
        ///     Data Statistics
        /// </summary>
        public void VisualizeStatistics()
        {
            if (dataTableCopy == null)
            {
                return;
            }

            // A single modeless statistics window is reused; it is made again only after it is
            // closed and disposed.
            if (stavd == null || stavd.IsDisposed)
            {
                stavd = new StaVisualizerDialog(mainService, mainService.MainForm, ims, null);
                stavd.Show(mainService.MainForm);
            }

            // Sends dataTableCopy, so statistics follow the current filter or search.
            stavd?.VisualizeData(dataTableCopy);
        }


        /// <summary>
        ///     Chart
        /// </summary>
        public void VisualizeChart(DataGridView dataGridView)
        {
            // The check uses dataTableCopy, but the chart is drawn from the grid's selected cells.
            if (dataTableCopy == null)
            {
                return;
            }

            if (cvd == null || cvd.IsDisposed)
            {
                cvd = new ChartVisualizerDialog(mainService.MainForm, ims, new VisualizerSettings());
                cvd.Show(this);
            }

            if (cvd != null)
            {
                cvd.VisualizeData(GuiUtil.GetSelectedData(dataGridView));
            }
        }

        public void First()
        {
            Start = 1;

            PageData();
        }

        public void Back()
        {
            // No lower bound is applied, so going back from Start 1 with Count 1000 sets Start to
            // -999 before PageData runs.
            Start = Start - Count;

            PageData();
        }

        public void Next()
        {
            Start = Start + Count;

            PageData();
        }

        public void Last()
        {
            // Positions the last page so it ends at the final row: 2500 rows with Count 1000 give
            // Start = 1501.
            var count = DbProvider.GetRowCountAsLong(currentTableName);

            Start = (int) (count - Count) + 1;

            PageData();
        }

        public virtual void PageData()
        {
        }

        public void CellEnter()
        {
        }

        /// <summary>
        ///     Filter
        /// </summary>
        public void FilterDataView(FilterSettings filterSet)
        {
            try
            {
                // The work is done on a copy, so dataTable's own DefaultView filter and sort stay
                // unchanged.
                var copyDataSet = dataTable.Copy();

                // row filter
                if (filterSettins.Expressions.RowFilterExpression.Length > 0)
                {
                    copyDataSet.DefaultView.RowFilter = filterSettins.Expressions.RowFilterExpression;
                }

                // sort
                if (filterSettins.Expressions.SortExpression.Length > 0)
                {
                    copyDataSet.DefaultView.Sort = filterSettins.Expressions.SortExpression;
                }

                // ToTable with distinct false keeps duplicate rows and returns only the listed
                // columns, in their listed order, with the filter and sort applied.
                var newDataTable = copyDataSet.DefaultView.ToTable(false, filterSettins.FilteredColumns.ToArray());

                dataTableCopy = newDataTable;

                isFiltered = true;

                // Save filter settings
                filterSettins = filterSet;

                SetFilteredData();
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public void SearchData(string filter)
        {
            if (dataTable == null)
            {
                return;
            }

            // An empty filter makes dataTableCopy the loaded table again and refreshes without
            // searching.
            if (filter.Length == 0)
            {
                // reset
                dataTableCopy = dataTable;

                SetFilteredData();

                return;
            }

            stopSearh = false;

            try
            {
                // The search works on a detached copy that takes in dataTable's current view
                // filter and sort.
                var dtNew = dataTable.DefaultView.ToTable();

                dtNew.BeginInit();

                // Load mode turns off notifications, index upkeep and constraint checks while rows
                // are removed; EndLoadData restores them.
                dtNew.BeginLoadData();

                // Going from last to first keeps the indexes still to visit valid when Delete
                // takes a row out of the collection.
                for (var i = dtNew.Rows.Count; i > 0; i--)
                {
                    if (stopSearh)
                    {
                        break;
                    }

                    var display = false;

                    var row = dtNew.Rows[i - 1];
                    foreach (var cell in row.ItemArray)
                    {
                        // DBNull is not null and gives an empty string here, so null-valued cells
                        // are still passed to IsMatch.
                        if (cell != null)
                        {
                            var cellValue = cell.ToString();
                            if (IsMatch(cellValue, filter))
                            {
                                display = true;
                                break;
                            }
                        }
                    }

                    // A row stays only if at least one of its cells matches.
                    if (!display)
                    {
                        row.Delete();
                    }
                }

                dtNew.EndLoadData();

                dtNew.EndInit();

                dataTableCopy = dtNew;
                isFiltered = true;

                // The stop flag is cleared again so the next search runs to the end.
                stopSearh = false;
                SetFilteredData();
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public virtual void SetFilteredData()
        {
        }

        public void SelectFullColumn(DataGridView dataGridView)
        {
            if (dataGridView.SelectedCells.Count == 0)
            {
                return;
            }

            // The first selected cell decides the column; every row's cell in it is added to the
            // current selection, which is not cleared first.
            var cell = dataGridView.SelectedCells[0];
            var colIndex = cell.ColumnIndex;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                row.Cells[colIndex].Selected = true;
            }
        }

        public void SelectFullRow(DataGridView dataGridView)
        {
            if (dataGridView.SelectedCells.Count == 0)
            {
                return;
            }

            // Selects the whole row of the first selected cell, adding to the existing selection.
            var cell = dataGridView.SelectedCells[0];
            dataGridView.Rows[cell.RowIndex].Selected = true;
        }

        protected override void Dispose(bool disposing)
        {
            // DisposeResources runs whether or not disposing is true; the designer components are
            // released only when it is.
            DisposeResources();

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseDataView";
            this.Size = new System.Drawing.Size(252, 210);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
