/*
 * Hosts a switchable data viewer for one table or query result and manages its paging, text
 * search, filtering, reporting, deletion, clipboard copy, blob saving and chart or statistics
 * dialogs. InitData stores the loaded table as both dataTable, the unfiltered source, and
 * dataTableCopy, the shown copy; SearchData later replaces only dataTableCopy with a filtered
 * table. Paging changes Start by Count and then calls the virtual PageData, and loading ends in
 * the virtual InternalPopulateData; both are empty here, so a subclass supplies the actual query
 * and display. ViewDataAs creates each viewer on first use inside the Controls grid and reuses it
 * afterwards. Errors from database and clipboard calls are caught and shown through
 * ims.ShowErrorDialog instead of being rethrown.
 */
namespace Cymevio.Database.Shared.Win.DataView
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;
    using System.Windows.Input;
    using Cymevio.Base.Controls.Wpf;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Common.Gui;
    using Cymevio.Common.Gui.Win.QueryForm;
    using Cymevio.Common.Util;
    using Cymevio.Common.Wpf;
    using GuiUtil = Cymevio.Common.Wpf.GuiUtil;
    using Cymevio.Database.Logic.Win.Controls;
    using Cymevio.Database.Logic.Win.Visualizer;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Shared.Win.Visualizer;
    using Cymevio.Scripting.Extensions;
    using Cymevio.Scripting.Framework;
    using WinForms = System.Windows.Forms;

    /// <summary>
    /// Base WPF viewer that keeps the table, paging window and viewer controls shared by the
    /// derived data views.
    /// </summary>
    public class BaseDataViewerWpf : BaseWorkControlWpf
    {
        #region Public Fields

        /// <summary>
        /// Composite format for a row count with group separators; for example, 12345 formats as
        /// "Rows:12,345" under an en-US culture.
        /// </summary>
        public static readonly string rowsCountStr = "Rows:{0:n0}";

        /// <summary>
        /// Grid that receives every lazily created viewer; it must be set before the first
        /// ViewDataAs call, because AddControl adds children to it.
        /// </summary>
        public Grid Controls;
        public string currentTable = string.Empty;
        public string currentSchema = string.Empty;

        /// <summary>
        /// Object being browsed; SelectAndPopulateData checks whether it is a DbView to decide
        /// whether to page, and ChangeTable passes it to GetSelectCmd.
        /// </summary>
        public DbObject CurrentData;

        public int Diff = 500;

        public int End = 500;

        private ChartVisualizerDialog cvd;

        /// <summary>
        /// Result of the last SelectAndPopulateData load, handed on to InternalPopulateData.
        /// </summary>
        public DataDocument dataDoc;

        public bool dataEdit;

        /// <summary>
        /// Unfiltered source table; SearchData always filters from this table, so repeated searches
        /// do not narrow one another.
        /// </summary>
        public DataTable dataTable;

        /// <summary>
        /// Table currently shown; it is the same instance as dataTable until a non-empty search
        /// replaces it with a filtered copy.
        /// </summary>
        public DataTable dataTableCopy;

        #region Data Members

        public List<DbObject> DbDataItems;

        /// <summary>
        /// Created on the first filter request and then reused, so the filter dialog reopens with
        /// the previous settings.
        /// </summary>
        public FilterSettings filterSettins;

        /// <summary>
        /// Row number the go-to dialog opens with; updated to the chosen row after each accepted
        /// jump.
        /// </summary>
        public int IndexToGo = 1;

        public IFileSystem ifs;

        /// <summary>
        /// Set to true by a completed SearchData run.
        /// </summary>
        public bool isFiltered;

        public PagingStyle Paging;

        public string sqlCommand = string.Empty;

        public int SqlPagingCount = 500;

        private StaVisualizerDialog stavd;

        public int Start = 1;
        
        private WinForms.Timer timerRealTimeData;

        #endregion

        #endregion

        #region Private Fields

        /// <summary>
        /// Control brought into view for the Tree view type; ViewDataAs does not create it, so it
        /// has to be assigned before a Tree request.
        /// </summary>
        internal System.Windows.Controls.Control DefaultViewerCtrl;
        private AvalonTextEditor _jsonTextEditor;

        private AvalonTextEditor _xmlTextEditor;

        private WebVisualizerWpf _webBrowser;

        private ChartVisualizer _chartVisualizer;

        /// <summary>
        /// WPF grid used for the Grid view type, bound to the DefaultView of the table it is given.
        /// </summary>
        private DataGrid dataGridView;

        public BaseDataViewerWpf()
        {
        }

        /// <summary>
        /// Page size used by paging and loading; with Start 1 and Count 1000, Next moves Start to
        /// 1001.
        /// </summary>
        public int Count = 1000;

        /// <summary>
        /// Cancel flag checked once per row by SearchData; setting it to true during a search stops
        /// the loop at the next row.
        /// </summary>
        public bool stopSearh;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Every cell value in SearchData goes through this virtual-free wrapper, so the matching
        /// rule is whatever StringUtil.IsMatch applies.
        /// </summary>
        protected bool IsMatch(string input, string filter)
        {
            return StringUtil.IsMatch(input, filter);
        }

        #endregion

        #region Public Methods and Operators

        public virtual void InitData(DatabaseProvider provider, DataTable dataTable)
        {
            // Both fields point to the same table at first, so shown data equals source data until
            // a search runs.
            dataTableCopy = dataTable;

            this.dataTable = dataTable;
            DbProvider = provider;
        }

        #endregion

        /// <summary>
        /// Wraps a Windows Forms control in a WindowsFormsHost stretched in both directions, so it
        /// fills the cell it is placed in within a WPF layout.
        /// </summary>
        public static WindowsFormsHost GetWinHost(WinForms.Control ctrl)
        {
            var host = new WindowsFormsHost();

            host.HorizontalAlignment = HorizontalAlignment.Stretch;
            host.VerticalAlignment = VerticalAlignment.Stretch;
            host.Child = ctrl;

            return host;
        }

        /// <summary>
        /// Every viewer is placed in row 1, column 0 of Controls, so all viewers share one cell and
        /// BringIntoView selects which one is visible.
        /// </summary>
        private void AddControl(UIElement uIElement)
        {
            Grid.SetRow(uIElement, 1);
            Grid.SetColumn(uIElement, 0);
            Controls.Children.Add(uIElement);
        }

        /// <summary>
        /// View data as grid, html, csv, json, xml or tree
        /// </summary>
        /// <param name="viewType"></param>
        /// <param name="dataTableCopy"></param>
        internal void ViewDataAs(DataViewType viewType, DataTable dataTableCopy)
        {
            // Only one branch matches a given view type; the Html branch has no return, but none
            // of the later checks match Html, so the method ends after it.
            if (viewType == DataViewType.Html)
            {
                if (_webBrowser == null)
                {
                    _webBrowser = new WebVisualizerWpf();
                    _webBrowser.VerticalAlignment = VerticalAlignment.Stretch;
                    _webBrowser.HorizontalAlignment = HorizontalAlignment.Stretch;

                    AddControl(_webBrowser);
                }

                // Each call regenerates the markup from the table passed in, not from the
                // dataTableCopy field, which this parameter hides.
                var html = dataTableCopy.ToHtml();
                _webBrowser.VisualizeData(html, ims);
                _webBrowser.BringIntoView();
            }

            // Json and Csv share a single editor instance, so switching between them replaces the
            // text in the same control.
            if (viewType == DataViewType.Json || viewType == DataViewType.Csv)
            {
                if (_jsonTextEditor == null)
                {
                    _jsonTextEditor = new AvalonTextEditor();
                    _jsonTextEditor.VerticalAlignment = VerticalAlignment.Stretch;
                    _jsonTextEditor.HorizontalAlignment = HorizontalAlignment.Stretch;
                    // The shared editor is set up once with C# highlighting, which then applies to
                    // both the JSON and the CSV text.
                    _jsonTextEditor.InitEditor(Cymevio.Language.Framework.Language.CSharp);

                    AddControl(_jsonTextEditor);
                }

                // CSV output uses a semicolon as the separator.
                if (viewType == DataViewType.Json)
                    _jsonTextEditor.TextContent = dataTableCopy.ToJson();
                else
                    _jsonTextEditor.TextContent = dataTableCopy.ToCsv(";");

                _jsonTextEditor.BringIntoView();
                return;
            }

            // XML gets its own editor, set up with XML highlighting.
            if (viewType == DataViewType.Xml)
            {
                if (_xmlTextEditor == null)
                {
                    _xmlTextEditor = new AvalonTextEditor();
                    _xmlTextEditor.VerticalAlignment = VerticalAlignment.Stretch;
                    _xmlTextEditor.HorizontalAlignment = HorizontalAlignment.Stretch;
                    _xmlTextEditor.InitEditor(Cymevio.Language.Framework.Language.Xml);
                    AddControl(_xmlTextEditor);
                }

                _xmlTextEditor.TextContent = dataTableCopy.ToXml();
                _xmlTextEditor.BringIntoView();
                return;
            }

            // The grid is created once; later calls only rebind its ItemsSource.
            if (viewType == DataViewType.Grid)
            {
                if (dataGridView == null)
                {
                    dataGridView = new DataGrid();
                    AddControl(dataGridView);
                }

                // Binding to DefaultView means the grid follows any sort or RowFilter set on that
                // view.
                dataGridView.ItemsSource = dataTableCopy.DefaultView;
                dataGridView.BringIntoView();
                return;
            }

            // Tree shows no new data here; it only brings the existing DefaultViewerCtrl forward.
            if (viewType == DataViewType.Tree)
                DefaultViewerCtrl.BringIntoView();
        }

        /// <summary>
        /// Empty hook that derived viewers override to display a loaded DataTable.
        /// </summary>
        protected virtual void InternalPopulateData(DataTable data)
        {
        }

        /// <summary>
        /// Empty hook that SearchData calls after dataTableCopy changes, so a derived viewer can
        /// redisplay the filtered rows.
        /// </summary>
        public virtual void SetFilteredData()
        {
        }

        /// <summary>
        /// Returns the first objects depends of curent df index
        /// </summary>
        public void First()
        {
            // Start is 1-based, so 1 is the first row.
            Start = 1;
            PageData();
        }

        /// <summary>
        /// Paging backwards (backward) depends of curent df index
        /// </summary>
        public void Back()
        {
            // Moves the window back by one page; with Start 1001 and Count 1000, Start becomes 1.
            Start -= Count;
            PageData();
        }

        /// <summary>
        /// Paging next (forward) depends of curent df index
        /// </summary>
        public void Next()
        {
            // Moves the window forward by one page; PageData then loads rows from the new Start.
            Start += Count;
            PageData();
        }

        /// <summary>
        /// Returns the last objects depends of curent df index
        /// </summary>
        public void Last()
        {
            // The count comes from the provider for currentTable, not from the loaded rows;
            // Math.Max keeps Start at 1 when the table holds fewer rows than Count, for example
            // 300 rows with Count 1000.
            var rowCount = DbProvider.GetRowCountAsLong(currentTable);
            // With 2500 rows and Count 1000, Start becomes 1501 and Count stays 1000.
            Start = (int) Math.Max(1, rowCount - Count + 1);
            PageData();
        }

        /// <summary>
        /// Empty hook that derived viewers override to load and show the page that Start and Count
        /// describe.
        /// </summary>
        public virtual void PageData()
        {
        }

        #region Database

        /// <summary>
        /// Queries and displays datas from Sql command.
        /// </summary>
        protected void SelectAndPopulateData()
        {
            // Uses only the text after the first ':'; when there is no ':', IndexOf returns -1, so
            // the start index is 0 and the whole command is used.
            var cmd = sqlCommand.Substring(sqlCommand.IndexOf(':') + 1);
            try
            {
                // A view is loaded from Start with int.MaxValue as the count, so it is not limited
                // to one page; other objects load Count rows from Start.
                if (CurrentData is DbView)
                    dataDoc = DbProvider.LoadData(CurrentData, DataViewStyle.Grid, currentSchema, currentTable, cmd, Start, int.MaxValue);
                else
                    dataDoc = DbProvider.LoadData(CurrentData, DataViewStyle.Grid, currentSchema, currentTable, cmd, Start,
                        Count);
                // Goes to the DataDocument overload of InternalPopulateData.
                InternalPopulateData(dataDoc);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Queries and displays datas of the specified table
        /// </summary>
        /// <param name="schemaName">Database schema name</param>
        /// <param name="tableName"></param>
        protected void SelectData(string schemaName, string tableName)
        {
            // A name and schema equal to currentTable and currentSchema, compared case-insensitively,
            // return before any query, so the same table is never reloaded here.
            if (currentTable.Equals(tableName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(currentSchema, schemaName, StringComparison.OrdinalIgnoreCase))
                return; //^ data is already loaded.

            currentTable = tableName;
            currentSchema = schemaName;
            // The wait cursor is reset after the try/catch, which runs after both a successful
            // load and a handled error.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                var command = DbProvider.GetSelectCmd(schemaName, tableName, null);
                var d = DbProvider.LoadEditData(schemaName, tableName, command, Start, Count);
                // Gives the loaded table the requested table name.
                d.DataTable.TableName = tableName;
                InternalPopulateData(d);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            Mouse.OverrideCursor = null;
        }

        #endregion

        #region Report

        /// <summary>
        /// Generates report for selected query result
        /// </summary>
        /// <param name="dataTable"></param>
        public void ReportData(DataTable dataTable)
        {
            // A null table or one with no rows returns without converting anything or opening a
            // report.
            if (dataTable == null || dataTable.Rows.Count == 0)
                return;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The report is built from the converted table, not from the table passed in.
                var convertedTable = Cymevio.Database.Enterprise.Converter.NetDataSet.DataSetConverterManager.ConvertNetDataTable(provider, dataTable);

                var tableName = convertedTable.TableName;
                // Dollar signs and single quotes are removed from the table name before it is used
                // as the name of a new DataSet.
                tableName = tableName.Replace("$", string.Empty);
                tableName = tableName.Replace("'", string.Empty);

                DataSet ds = null;
                // A DataTable can belong to only one DataSet, so a table that already has one is
                // reported through that set instead of being added to a new one.
                if (convertedTable.DataSet == null)
                {
                    ds = new DataSet(tableName);
                    ds.Tables.Add(convertedTable);
                }
                else
                    ds = convertedTable.DataSet;

                // The cursor is reset before ShowReport, so the report is not opened under the
                // wait cursor.
                Mouse.OverrideCursor = null;

                // Without mainService, the converted data is built but no report is shown.
                if (mainService != null)
                    mainService.ShowReport(ds, convertedTable.TableName, "", DbConnection);
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                ims.ShowErrorDialog(ex);
            }
            finally
            {
                // Resets the cursor on every path, including an error raised while converting.
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Filtered Events

        /// <summary>
        /// Displays filter dialog to filter data in dataGridView 
        /// </summary>
        protected void FilterDataViewClick()
        {
            if (dataTable == null)
                return;

            // Settings are created only once and then passed to every later dialog, so earlier
            // filter choices carry over.
            if (filterSettins == null)
                filterSettins = new FilterSettings();
            DataViewFilterForm.Show(null, mainService, ims, this as IDataView, dataTable, filterSettins, ifs);
        }
        #endregion

        #region Methods

        protected virtual void InternalPopulateData(DataDocument datadoc)
        {
        }

        #endregion

        #region GoTo
        
        /// <summary>
        /// Navigates to the wanted data row
        /// </summary>
        public void GoToDataRow()
        {
            // The dialog opens at IndexToGo and is disposed when the using block ends, whether or
            // not it was accepted.
            using (var dlg = new DataSelectForm(IndexToGo, provider))
            {
                if (dlg.ShowDialog() == WinForms.DialogResult.OK)
                {
                    // Only an OK result changes the paging state; cancelling leaves Start and
                    // Count as they were.
                    Start = dlg.Start;
                    Count = Start + Count;
                    IndexToGo = Start;
                    PageData();
                }
            }
        }
        #endregion

        /// <summary>
        /// Open other table associated from main query
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="tableName"></param>
        public void ChangeTable(string schema, string tableName)
        {
            // Reopening the same table, with the name and schema compared case-insensitively,
            // changes nothing.
            if (tableName.Equals(currentTable, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(currentSchema, schema, StringComparison.OrdinalIgnoreCase))
                return;

            currentTable = tableName;
            currentSchema = schema;
            // A new table always starts at its first row.
            Start = 1;

            // Stores the select command for the new table; the reload itself happens in the
            // derived PageData.
            sqlCommand = DbProvider.GetSelectCmd(schema, tableName, CurrentData);

            PageData();
        }

        protected void CopyData(WinForms.DataGridView dataGridView)
        {
            // Copies only when at least one cell is selected, using the grid's own clipboard
            // format.
            if (dataGridView.GetCellCount(WinForms.DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    WinForms.Clipboard.SetDataObject(dataGridView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException ce)
                {
                    // Clipboard.SetDataObject throws ExternalException when the clipboard cannot
                    // be accessed; that is shown as an error instead of being raised.
                    ims.ShowErrorDialog(ce);
                }
            }
        }

        protected void CopyOnlyColumnNames(WinForms.DataGridView dataGridView)
        {
            // Each column Name is followed by a space, so columns Id and Name produce "Id Name "
            // with a trailing space.
            var str = "";
            foreach (WinForms.DataGridViewColumn dc in dataGridView.Columns)
            {
                str += dc.Name + " ";
            }

            try
            {
                WinForms.Clipboard.SetDataObject(str);
            }
            catch (System.Runtime.InteropServices.ExternalException ce)
            {
                ims.ShowErrorDialog(ce);
            }
        }

        #region Delete data

        public void DeleteData(WinForms.DataGridView dataGridView)
        {
            // Requires either whole-row or cell selection; a grid with neither returns before
            // asking the user.
            if (dataGridView.SelectedRows.Count == 0 && dataGridView.SelectedCells.Count == 0)
                return;

            if (ims.ShowQuestionDialog("Do you really want to delete selected row(s)?") ==
                Cymevio.Common.Framework.Data.NMessageBoxResult.No)
                return;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var rows = new List<DataRow>();

                // When whole rows are selected, they are used and any extra cell selection is
                // ignored.
                if (dataGridView.SelectedRows.Count > 0)
                {
                    foreach (WinForms.DataGridViewRow drv in dataGridView.SelectedRows)
                    {
                        var selectedRow = ((DataRowView) (drv.DataBoundItem)).Row;
                        rows.Add(selectedRow);
                    }
                }
                else
                {
                    // With only cells selected, each cell's owning row is deleted, so selecting
                    // two cells in one row deletes that row once.
                    foreach (WinForms.DataGridViewCell drv in dataGridView.SelectedCells)
                    {
                        var selectedRow = ((DataRowView)(drv.OwningRow.DataBoundItem)).Row;
                        // Prevents duplicates, because several selected cells can belong to the
                        // same row.
                        if (rows.Contains(selectedRow) == false)
                            rows.Add(selectedRow);
                    }
                }

                // Each row's DataBoundItem is cast to DataRowView, so the grid must be bound to a
                // DataTable or DataView.
                foreach (var row in rows)
                {
                    // For MongoDB the provider deletes the row while it is still unchanged, and
                    // only then is the local row marked deleted.
                    if (provider != null && provider.ProviderType == ProviderType.MongoDb)
                    {
                        provider.DeleteData(dataTable, row);
                        row.BeginEdit();
                        row.Delete();
                        row.EndEdit();
                    }
                    else
                    {
                        // For other providers the row is marked deleted first, and UpdateData then
                        // sends that pending deletion to the database.
                        row.BeginEdit();
                        row.Delete();
                        row.EndEdit();
                        provider.UpdateData(dataTable, row);
                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Blob Viewer

        /// <summary>
        /// Saves blob data into file
        /// </summary>        
        public void SaveData(List<object> blobList, string ext, string filter)
        {
            try
            {
                // An empty list returns silently, without a message.
                if (blobList.Count == 0)
                    return;

                // Only the first item is saved; any further items in the list are ignored.
                var data = blobList[0];

                // Non-binary values such as strings or numbers are rejected with a message instead
                // of being converted.
                if (!(data is byte[]))
                {
                    ims.ShowErrorDialog("Could not save the data. The data must be a BLOB data.");
                    return;
                }

                var bytes = (byte[]) data;

                var file = GuiUtil.SaveFile(ext, filter);
                // An empty path from the save dialog skips writing and the prompt to open the
                // file.
                if (file != string.Empty)
                {
                    System.IO.File.WriteAllBytes(file, bytes);
                    if (ims.ShowQuestionDialog("Do you want to open the file now?") ==
                        Common.Framework.Data.NMessageBoxResult.Yes)
                        System.Diagnostics.Process.Start(file);
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
        #endregion

        #region Double click cell visualizer & Statistics

        protected void CellContentDoubleClick(object cellData)
        {
            DataVisualizerDialog.Visualize(cellData, null, null, ims);
        }

        /// <summary>
        /// Displays data statistics
        /// </summary>
        public void VisualizeStatistics()
        {
            if (dataTableCopy == null)
                return;

            // One statistics window is reused while it stays open; a new one is created only when
            // none exists or the previous one was closed and disposed.
            if (stavd == null || stavd.IsDisposed)
            {
                var firstform = mainService == null ? null : mainService.MainForm;

                stavd = new StaVisualizerDialog(mainService, firstform, ims, null);
                stavd.Show(firstform);
            }
            if (stavd != null)
                stavd.VisualizeData(dataTableCopy);
        }

        /// <summary>
        /// Displays selected cells data chart
        /// </summary>
        public void VisualizeChart(WinForms.DataGridView dataGridView)
        {
            if (dataTableCopy == null)
                return;

            // Same reuse rule as the statistics window, except that the chart window is shown
            // without an owner.
            if (cvd == null || cvd.IsDisposed)
            {
                var firstform = mainService == null ? null : mainService.MainForm;

                cvd = new ChartVisualizerDialog(firstform, ims, new Settings.VisualizerSettings());
                cvd.Show();
            }
            if (cvd != null)
                cvd.VisualizeData(Cymevio.Common.Gui.GuiUtil.GetSelectedData(dataGridView));
        }

        #endregion

        public void SearchData(string filter)
        {
            if (dataTable == null)
                return;
            // An empty filter restores the unfiltered table and returns before any row is scanned.
            if (filter.Length == 0)
            {
                dataTableCopy = dataTable;
                SetFilteredData();
                return;
            }

            stopSearh = false;

            try
            {
                // Filters a copy made from DefaultView, so any sort or RowFilter on that view also
                // shapes the result, and dataTable itself is left unchanged.
                var newTable = dataTable.DefaultView.ToTable();

                // Row deletions are made between BeginLoadData and EndLoadData, and between
                // BeginInit and EndInit.
                newTable.BeginInit();
                newTable.BeginLoadData();

                // Walks from the last row to the first, so a deletion never shifts the index of a
                // row that is still to be visited.
                for (var i = newTable.Rows.Count; i > 0; i--)
                {
                    // When stopped, rows already scanned stay filtered, the rest are kept, and the
                    // partial table is still used as the result.
                    if (stopSearh)
                        break;

                    var exist = false;
                    var row = newTable.Rows[i - 1];

                    // A row is kept as soon as any one non-null cell matches; its remaining cells
                    // are not checked.
                    foreach (var item in row.ItemArray)
                    {
                        if (item != null)
                        {
                            var str = item.ToString();

                            if (IsMatch(str, filter))
                            {
                                exist = true;
                                break;
                            }
                        }
                    }

                    // Rows with no matching cell are deleted from the copy.
                    if (!exist)
                        row.Delete();
                }

                newTable.EndLoadData();
                newTable.EndInit();

                // The filtered table replaces the shown copy, and SetFilteredData then lets a
                // derived viewer redisplay it.
                dataTableCopy = newTable;

                isFiltered = true;
                stopSearh = false;
                SetFilteredData();
            }
            catch (Exception ex)
            {
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }
    }
}
