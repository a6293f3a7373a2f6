/*
 * Shows a database table or query result in a WPF data grid, with a toolbar for paging, switching
 * between the tables of a DataSet, searching, filtering, reports, export and saving back to the
 * database. There are two ways to set it up: the dock-based InitControl override reads a
 * DataDocument from hint1, fills the object chooser from the provider's schema and loads the data,
 * while the service-based overloads only hide the database controls and store services, and
 * PopulateData(data, sqlCmd, provider) then supplies a raw DataTable. All loading goes through
 * InitData and InternalPopulateData, which bind the table, render it through ViewDataAs, and set
 * the row count and the paging buttons. PageData sets the navigation buttons before the base
 * class's SelectAndPopulateData fetches the next window. Selecting a grid row raises
 * OnRowSelectionChanged with the row both as a dictionary and as a DataRow.
 */
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Windows;
using DevComponents.Editors;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Office;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Objects;
using Cymevio.Framework.Services;
using Cymevio.Database.Shared.Win.Visualzer;
using StimulsoftReport = Stimulsoft.Report.StiReport;
using Cymevio.Framework.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Interaction logic for TableDataViewWpf.xaml
    /// </summary>
    public partial class TableDataViewWpf : BaseDataViewerWpf
    {
        private IDockContainerItem conItem;
        /// <summary>
        /// When not null, receives every table passed to InternalPopulateData through UpdateData,
        /// before the table is rendered.
        /// </summary>
        public IDataViewEvents dataViewEvents = null;
        private ImageVisualizer imageVisualizer1;
        /// <summary>
        /// True only while InternalPopulateData renders a table; dataGridView_SelectionChanged
        /// returns at once while it is set.
        /// </summary>
        public bool InitializeData = false;
        private bool initVis = false;
        /// <summary>
        /// _supportPaging is copied from DataDocument.SupportsPaging in the dock-based InitControl
        /// and decides whether the paging buttons are hidden or enabled.
        /// </summary>
        private bool _supportPaging = false, _supportsPaging = false;
        private TextVisualizer textVisualizer1;
        private WebVisualizer _webVisualizer1;
        /// <summary>
        /// Set while InitData fills cboxDataSetTables, so CBoxTables_SelectedIndexChanged ignores
        /// the selection that InitData itself makes.
        /// </summary>
        private bool _init = false;
        /// <summary>
        /// The DataSet that owns the shown table, kept only when that set holds more than one
        /// table; the table chooser looks tables up in it by name.
        /// </summary>
        private DataSet _mainDataSet;
        private DataViewType _viewType = DataViewType.DataView;
        private bool canEditData = true;

        public TableDataViewWpf()
        {
            InitializeComponent();
            // Gives the base class the layout grid and the data grid it works with.
            Controls = mainGrid;
            DefaultViewerCtrl = this.dataGridView;
        }

        /// <summary>
        /// hint1 must be a DataDocument: any other type makes the cast throw, and a null hint1
        /// leaves dataDoc null, so reading SupportsPaging fails.
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd,
            System.Windows.Forms.Form parent,
            IDockContainerItem dockItem,
            IFrameworkServiceProvider ifsp,
            Cymevio.Business.Data.Base.ProjectItem pitem, object hint1)
        {
            base.InitBaseControl(parent, cd, dockItem, ifsp, pitem, hint1);

            dataDoc = (DataDocument)hint1;
            DbProvider = cd.DbProvider;
            _supportPaging = dataDoc.SupportsPaging;

            conItem = dockItem;
            CurrentData = dataDoc.table;
            btnSaveToDb.IsEnabled = cd.DbProvider.SupportDataEdit;
            lbQueryText.IsEnabled = false;

            // vis can only be Collapsed inside the if, so paging buttons are hidden when paging is
            // off and otherwise keep whatever visibility they already have.
            var vis = _supportPaging ? Visibility.Visible : Visibility.Collapsed;

            if (!_supportPaging)
            {
                btnBack.Visibility = vis;
                btnFirst.Visibility = vis;
                btnNext.Visibility = vis;
                tbEnd.Visibility = vis;
                tbStart.Visibility = vis;
                btnLast.Visibility = vis;
            }

            // Adds every schema object of every type from the provider's current database to
            // cboxObjects, with the name as text and the DbObject in Tag.
            foreach (DbObjectType type in this.DbProvider.GetDataSchemaObjects())
            {
                foreach (DbObject o in this.DbProvider.CurrentDatabase[type])
                {
                    ComboItem ci = new ComboItem(o.Name);
                    ci.Tag = o;
                    this.cboxObjects.Items.Add(ci);
                }
            }


            // Comes last because InternalPopulateData reads DbProvider and _supportPaging, which
            // are set above.
            PopulateData(dataDoc);
        }

        /// <summary>
        /// Used outside a dock: enables the query text label, hides paging, the choosers, refresh
        /// and save, and only stores the services. No data is loaded here, so PopulateData(data,
        /// sqlCmd, provider) has to follow.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider ifsp,
            IApplicationService appSvc,
            IMainService mainSvc,
            IMessageService ims,
            IFileSystem ifs)
        {
            lbQueryText.IsEnabled = true;

            var vis = Visibility.Collapsed;

            btnBack.Visibility = vis;
            btnFirst.Visibility = vis;
            btnNext.Visibility = vis;
            tbEnd.Visibility = vis;
            tbStart.Visibility = vis;
            btnLast.Visibility = vis;
            cboxObjects.Visibility = vis;
            cboxDataSetTables.Visibility = vis;
            btnRefresh.Visibility = vis;
            btnSaveToDb.Visibility = vis;

            this.ifsp = ifsp;
            this.iapp = appSvc;
            this.mainService = mainSvc;
            this.ims = ims;
            this.ifs = ifs;
        }

        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainSvc)
        {
            InitControl(ifsp, mainSvc, null);
        }

        /// <summary>
        /// Resolves the application and message services from ifsp; the two-argument overload
        /// passes a null file system.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainSvc, IFileSystem ifs)
        {
            IApplicationService iapp = ifsp.GetService<IApplicationService>();
            IMessageService ims = ifsp.GetService<IMessageService>();


            InitControl(ifsp, iapp, mainSvc, ims, ifs);
        }


        public bool ToolbarVisible { get; set; }


        /// <summary>
        /// Both the grid row and the DataGrid get height minus 26, so a height below 26 gives a
        /// negative length, which WPF rejects with an exception.
        /// </summary>
        public void SetDataGridHeight(double height)
        {
            rowDataGrid.Height = new System.Windows.GridLength(height - 26);
            dataGridView.Height = height - 26;
        }


        #region BaseDataViewrControl
        /// <summary>
        /// When the table belongs to a DataSet with more than one table, the chooser is shown,
        /// every table name is added, and the current table's name is selected; otherwise the
        /// chooser is hidden.
        /// </summary>
        public override void InitData(DatabaseProvider provider, DataTable dataTable)
        {
            base.InitData(provider, dataTable);
            if (dataTable != null && dataTable.DataSet != null && dataTable.DataSet.Tables.Count > 1)
            {
                cboxDataSetTables.Visibility = Visibility.Visible;
                this._mainDataSet = dataTable.DataSet;
                _init = true;

                foreach (DataTable table in dataTable.DataSet.Tables)
                {
                    cboxDataSetTables.Items.Add(table.TableName);

                    if (this.dataTable.TableName == table.TableName)
                    {
                        cboxDataSetTables.SelectedItem = table.TableName;
                    }
                }
            }
            else
            {
                this.cboxDataSetTables.Visibility = Visibility.Collapsed;
            }

            // Cleared on both paths, so later selections made by the user are handled again.
            _init = false;
        }

        /// <summary>
        /// data must be a DataTable and sqlCmd must not be null; with any other data the as-cast
        /// yields null and reading TableName throws.
        /// </summary>
        public void PopulateData(object data, string sqlCmd, DatabaseProvider provider)
        {
            // Keeps the text after the first ':'; without a colon IndexOf returns -1, so the whole
            // string is kept. For example, "Q:SELECT 1" gives "SELECT 1".
            sqlCommand = sqlCmd.Substring(sqlCmd.IndexOf(':') + 1);
            
            var _dataTable = data as DataTable;
            // A table without a name is called "Result" before InitData sees it.
            if (_dataTable.TableName == string.Empty)
                _dataTable.TableName = "Result";
            InitData(provider, _dataTable);

            DbProvider = provider;
            // Stores the full text, prefix included; btnSaveToDb_Click strips the prefix again
            // before saving.
            sqlCommand = sqlCmd;
            // The grid is bound to the default view of dataTableCopy rather than to the table
            // passed in.
            dataGridView.ItemsSource = (dataTableCopy.DefaultView);
            if (provider != null)
            {
                dataGridView.IsReadOnly = !provider.SupportDataEdit;
                DbConnection = DbProvider.ConnectionData;
            }
            if (DbProvider != null)
                btnSaveToDb.IsEnabled = DbProvider.SupportDataEdit;

            // Only the label is shortened: newlines become spaces, and text longer than 120
            // characters is cut to 120 plus "...", so a 200-character query shows as 123
            // characters.
            if (sqlCmd.Length > 0)
            {
                sqlCmd = sqlCmd.Replace('\n', ' ');

                if (sqlCmd.Length > 120)
                {
                    sqlCmd = sqlCmd.Substring(0, 120) + "...";
                }

                lbQueryText.Text = sqlCmd;
            }

            lbRows.Text = String.Format(rowsCountStr, _dataTable.Rows.Count);
        }

        /// <summary>
        /// Does nothing when the document has no table. The paging window is set from
        /// SqlPagingCount: with a value of 1000 and a document Start of 1, Start becomes 1 and End
        /// becomes 1000.
        /// </summary>
        public virtual void PopulateData(DataDocument dvInfo)
        {
            if (dvInfo.dataTable == null)
            {
                return;
            }

            InitData(DbProvider, dvInfo.dataTable);
            this.Diff = SqlPagingCount;
            this.Start = dvInfo.Start;
            this.End = this.Diff;
            this.currentTable = dvInfo.dataTable.TableName;

            dataDoc = dvInfo;
            this.dataEdit = dataEdit;
            this.currentTable = dvInfo.dataTable.TableName;

            this.InternalPopulateData(dvInfo.dataTable);
        }
        
        /// <summary>
        /// dataTable and dataTableCopy are both set to the same DataTable instance here, and
        /// canEditData takes the current dataEdit value.
        /// </summary>
        protected override void InternalPopulateData(DataDocument datdoc)
        {
            this.canEditData = dataEdit;
            this.InitializeData = true;
            this.dataTableCopy = datdoc.DataTable;
            this.dataTable = datdoc.DataTable;

            if (dataViewEvents != null)
            {
                dataViewEvents.UpdateData(datdoc.DataTable);
            }

            ViewDataAs(_viewType, dataTableCopy);

            this.lbRows.Text = String.Format(rowsCountStr, datdoc.DataTable.Rows.Count);
            this.tbStart.Content = datdoc.Start.ToString();
            this.tbEnd.Content = datdoc.End.ToString();

            // Cleared only after ViewDataAs, so selection events raised while rendering are
            // ignored.
            this.InitializeData = false;

            // sdtp means the provider pages by date and time. m1 holds when sdtp holds or the page
            // is full (rows equal Count). With paging on, no date-time paging and 437 rows against
            // a Count of 1000, Next and Last are disabled because nothing more is there to fetch.
            bool sdtp = ((DbProvider != null) && DbProvider.SupportDateTimePaging);
            bool m1 = sdtp || (datdoc.DataTable.Rows.Count == this.Count);
            if (_supportPaging && !m1)
            {
                btnNext.IsEnabled = false;
                btnLast.IsEnabled = false;
            }
            else if ((_supportPaging | sdtp))
            {
                btnNext.IsEnabled = true;
                btnLast.IsEnabled = true;
            }

            // With date-time paging only stepping forward and back is offered, whatever the
            // earlier checks set.
            if (sdtp)
            {
                btnNext.IsEnabled = true;
                btnBack.IsEnabled = true;
                btnLast.IsEnabled = false;
                btnFirst.IsEnabled = false;
            }
        }

        /// <summary>
        /// Rebinds the grid to dataTableCopy's default view, refreshes the row label from its
        /// Rows.Count and renders again with the current view type.
        /// </summary>
        public override void SetFilteredData()
        {
            dataGridView.ItemsSource = (dataTableCopy.DefaultView);

            lbRows.Text = String.Format(rowsCountStr, dataTableCopy.Rows.Count);
            this.ViewDataAs(_viewType, dataTableCopy);
        }

        #endregion
        #region event-handlers
        /// <summary>
        /// Moving back means later pages exist, so Next and Last are enabled again.
        /// </summary>
        protected void btnBack_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Back();
            this.btnLast.IsEnabled = true;
            this.btnNext.IsEnabled = true;
        }

        protected void btnNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Next();
        }

        private void btnFirst_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.First();
            this.btnLast.IsEnabled = true;
            this.btnNext.IsEnabled = true;
        }

        /// <summary>
        /// After the last page there is nothing further, so Next and Last are disabled.
        /// </summary>
        private void btnLast_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Last();
            this.btnLast.IsEnabled = false;
            this.btnNext.IsEnabled = false;
        }

        /// <summary>
        /// The checks run in order and later ones win. Start at or below 1 disables Back and First
        /// and, for providers without date-time paging, resets the window to Start 1 and Count
        /// 1000. No paging support disables them, but Start above 1 enables them again. Date-time
        /// paging enables Back and Next. The data is loaded only after that, and the range labels
        /// are read from dataDoc.
        /// </summary>
        public override void PageData()
        {
            if (Start <= 1)
            {
                this.btnBack.IsEnabled = false;
                this.btnFirst.IsEnabled = false;
                if(DbProvider != null && !DbProvider.SupportDateTimePaging)
                {
                    this.Start = 1;
                    this.Count = 1000;
                }
            }
            else
            {
                this.btnBack.IsEnabled = true;
                this.btnFirst.IsEnabled = true;
            }
            if (!this._supportPaging)
            {
                this.btnBack.IsEnabled = false;
                this.btnFirst.IsEnabled = false;
            }
            if (this.Start > 1)
            {
                this.btnBack.IsEnabled = true;
                this.btnFirst.IsEnabled = true;
            }
            if (DbProvider != null && DbProvider.SupportDateTimePaging)
            {
                this.btnBack.IsEnabled = true;
                this.btnNext.IsEnabled = true;
            }
            this.SelectAndPopulateData();
            this.tbStart.Content = this.dataDoc.Start.ToString();
            this.tbEnd.Content = this.dataDoc.End.ToString();
        }

        private void btnReport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ReportData(dataTableCopy);
        }

        /// <summary>
        /// When Excel is missing, the exception is thrown and caught right here, so it reaches the
        /// user through the message service's error dialog.
        /// </summary>
        private void btnExportExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (!AbstractDataGridViewExporter.IsExcelInstalled)
                {
                    throw new Exception("Could not export data. Microsoft Excel is not installed!");
                }
            }
            catch (Exception exc)
            {
                this.ims.ShowErrorDialog(exc);
            }
        }

        private void btnVisualizer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void btnFilter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FilterDataViewClick();
        }

        private void btnStatistics_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VisualizeStatistics();
        }

        /// <summary>
        /// A dock-based view saves through its document's table object; otherwise the provider
        /// saves the current table under its name, using the command without its prefix. IsDirty is
        /// cleared only when the save does not throw.
        /// </summary>
        private void btnSaveToDb_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            
            try
            {
                if (dataDoc != null)
                    dataDoc.table.SaveTable(this.dataDoc.dataTable);
                else
                {
                    string sql_cmd = sqlCommand.Substring(sqlCommand.IndexOf(':') + 1);
                    DbProvider.SaveTable( this.CurrentData as DbTable, this.dataTable.TableName, this.dataTable, sql_cmd);
                }
                IsDirty = false;
            }
            catch (Exception exception)
            {
                this.ims.ShowErrorDialog(exception);
            }
        }

        private void btnExport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Exports dataTableCopy, the table bound to the grid.
            DataExportDialog.Show("Document Export", mainService, DbProvider, this.ims, this.dataTableCopy, null);
        }

        private void tbSearch_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Sets stopSearh before starting SearchData on the new text at each change.
            stopSearh = true;
            SearchData(tbSearch.Text);
        }

        private void btnRefresh_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        private void tsbGoData_Click(object sender, EventArgs e)
        {
            this.GoToDataRow();
        }

        private void dataGridView_MouseUp(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void selectFullColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectFullColumn(dataGridView);
        }

        private void selectFullRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectFullRow(dataGridView);
        }

        private void deleteSelectedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        public void SelectFullColumn(System.Windows.Controls.DataGrid dataGridView)
        {
            if (dataGridView.SelectedCells.Count == 0)
                return;

            var cell = dataGridView.SelectedCells[0];
        }


        public void SelectFullRow(System.Windows.Controls.DataGrid dataGridView)
        {
            int sel_count = dataGridView.SelectedCells.Count;
        }

        private void editDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PageData();
        }

        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (InitializeData)
            {
                return;
            }
        }

        private void dataGridView_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        private void dataGridView_CellContentDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != -1)
            {
                var currentCol = e.ColumnIndex - 1;
                var currentRow = e.RowIndex;
            }
        }

        private void CBoxViewAs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Ignored while InitData fills the list or when nothing is selected. A fresh DataDocument
        /// holds only the chosen table from _mainDataSet and goes straight to InternalPopulateData,
        /// skipping InitData, so the chooser list is left as it is.
        /// </summary>
        protected void CBoxTables_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if(_init)
                return;

            if (cboxDataSetTables.SelectedItem == null)
                return;

            string SelTableName = (string)this.cboxDataSetTables.SelectedItem;

            DataDocument dvi = new DataDocument();
            dvi.DataTable = _mainDataSet.Tables[SelTableName];

            this.InternalPopulateData(dvi);
        }

        /// <summary>
        /// Handles only rows that come as DataRowView, which is what a grid bound to a DataTable's
        /// default view yields; anything else is ignored.
        /// </summary>
        private void datagrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            //we get the object as DataRowView
            if (dataGridView.SelectedItem == null)
            {
                //nothing selected
                return;
            }
            Dictionary<string, string> rowFieldDictionary = new Dictionary<string, string>();
            //we get the reference of the DataRowView
            System.Data.DataRowView selectedRow = dataGridView.SelectedItem as System.Data.DataRowView;

            if (selectedRow == null)
            {
                return;
            }

            //we get the reference of the DataRow
            DataRow selectedDataRow = selectedRow.Row;
            
            //we return the DataRow and if there is no value, we do not process and we exit from the function
            if (selectedDataRow == null) return;
            //the item has been selected normaly

            //we get the column of the DataRow            
            foreach (DataColumn column in selectedDataRow.Table.Columns)
            {                
                // DBNull values become empty strings through ToString. Column names are unique
                // within a DataTable, so Add cannot meet a duplicate key.
                string val = selectedRow.Row[column.ColumnName].ToString();
                rowFieldDictionary.Add(column.ColumnName, val);                
            }

            //we raise the OnRowSelectionChanged event only if there are registered event-handlers so it is not required to use this event
            if (OnRowSelectionChanged != null)
            {
                // Only RowAsDictionary and RowAsDataRow are filled; RowAsObject stays null.
                RowSelectionChangedEventArgs rsche = new RowSelectionChangedEventArgs();
                rsche.RowAsDictionary = rowFieldDictionary;
                rsche.RowAsDataRow = selectedDataRow;
                OnRowSelectionChanged?.Invoke(this, rsche);
            }
        }
        #endregion

        public delegate void OnRowSelectionEventHandler(object sender, RowSelectionChangedEventArgs rseva);

        public event OnRowSelectionEventHandler OnRowSelectionChanged;

        /// <summary>
        /// Generic function to get a visual child recursively. Usefull for 
        /// navigating the visual tree to find certain items.
        /// </summary>
        /// <typeparam name="T">Type of visual child trying to be found.</typeparam>
        /// <param name="parent">Parent visual.</param>
        /// <returns>Instance of visual child type if a matching visual is found.</returns>
        static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);
            var childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < childrenCount; i++)
            {
                var visualChild = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                child = visualChild as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(visualChild);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        

    }
}
