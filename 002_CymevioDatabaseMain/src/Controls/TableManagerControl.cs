/*
 * Shows the current database's tables in a list beside a property grid and a toolbar, and turns
 * the selected rows into table actions. InitEditor runs its setup once: it builds tabman from the
 * provider, enables tools by what the provider supports and sorts the list. Rows come from
 * provider.Server.CurrentDatabase.Tables through AddItems and AddItem, and each row's Tag holds
 * its TableData, which many handlers read back through GetSelectedTable. Actions open dialogs,
 * copy generated SQL to the clipboard, or pass the table to mainService to open workbench
 * controls, data views and reports. Create and drop also update mainService, and create adds the
 * table to the database's table collection.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Gui;
using Cymevio.Database.Core.Database;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Logic.Gui.Snippet;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Logic.Sql;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.Index;
using Cymevio.Database.Logic.Win.Table;
using Cymevio.Database.Logic.Win.Trigger;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Specific;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Query.Shared;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Win.UI.Properties;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Controls
{
    /// <summary>
    /// Work control for listing and managing tables; the list, toolbar, context menu and grid are
    /// built in InitializeComponent and wired to the handlers below.
    /// </summary>
    public class TableManagerControl : BaseWorkControl
    {
        #region Private Fields

        /// <summary>
        /// Table operations object built in InitEditor from the provider and ims; Delete,
        /// delToolStripMenuItem_Click, CreateNewSnippet and the copy dialog use it, so it is null
        /// until InitEditor has run.
        /// </summary>
        private TableManager tabman;
        /// <summary>
        /// Set to true for the length of the first InitEditor pass and false at its end.
        /// </summary>
        private bool is_loading = false;
        /// <summary>
        /// Sorter installed on the list by InitEditor; a column header click replaces it with a
        /// TableManagerComparer.
        /// </summary>
        private ListViewSorter ListViewSorter = new ListViewSorter();
        /// <summary>
        /// Row last opened by EditTable; EditTable and SetFindTool write its Name, Text or Tag, so
        /// it must be set before SetFindTool is called.
        /// </summary>
        private ListViewItem old_item;
        /// <summary>
        /// Holds the context menu and image lists created with it, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Controls

        private System.Windows.Forms.ColumnHeader name;
        /// <summary>
        /// Small icons for the list; every row uses image index 0.
        /// </summary>
        public System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Main table list; each item's Tag is a TableData and its Name is the table name.
        /// </summary>
        public DevComponents.DotNetBar.Controls.ListViewEx listView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem reportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ImageList largeImageList;
        /// <summary>
        /// Property grid showing the TableData of the first selected row, or nothing when no row is
        /// selected.
        /// </summary>
        private DevComponents.DotNetBar.AdvPropertyGrid TableGrid;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateSQLToolStripMenuItem;
        /// <summary>
        /// Context item that opens the copy-table dialog; InitEditor shows and enables it only when
        /// provider.SupportsCopyTable is true.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem listFilesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem createSQLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateSQLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSQLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyTableDefinitionToolStripMenuItem;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnNew;
        private DevComponents.DotNetBar.ButtonItem newButtonItem;
        private DevComponents.DotNetBar.ButtonItem newQueryItem;
        private DevComponents.DotNetBar.ButtonItem btnEdit;
        private DevComponents.DotNetBar.ButtonItem btnEdit_Edit;
        private DevComponents.DotNetBar.ButtonItem btnEdit_Copy;
        private DevComponents.DotNetBar.ButtonItem btnDelete;
        private DevComponents.DotNetBar.ButtonItem btnRefresh;
        private DevComponents.DotNetBar.ButtonItem btnView;
        private DevComponents.DotNetBar.LabelItem lblItemCount;
        private DevComponents.DotNetBar.ButtonItem btnDetailed;
        private DevComponents.DotNetBar.ButtonItem btnSmallIcon;
        private DevComponents.DotNetBar.ButtonItem btnLargeIcon;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private System.Windows.Forms.ToolStripMenuItem viewDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private DevComponents.DotNetBar.ButtonItem btnRelations;
        private System.Windows.Forms.ToolStripMenuItem exportSQLInsertsToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private DevComponents.DotNetBar.TextBoxItem itemFilter;
        private DevComponents.DotNetBar.ButtonItem btnTriggers;
        private DevComponents.DotNetBar.ButtonItem btnIndexes;
        private DevComponents.DotNetBar.ButtonItem btnColumns;
        private System.Windows.Forms.ToolStripMenuItem queryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem queryToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem columnDesignerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateTableInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem columnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        #endregion Controls

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Builds the controls, then replaces the Details view that InitializeComponent set with
        /// the application-wide default view.
        /// </summary>
        public TableManagerControl()
            : base()
        {
            this.InitializeComponent();

            // Must run after InitializeComponent, because listView does not exist before it.
            this.listView.View = NApplication.Instance.DefaultListView;
        }
        #endregion Constructor

        #region Override Properties
        /// <summary>
        /// Initialize the Editor
        /// </summary>
        public override void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, Object hint)
        {
            // The is_inited guard makes repeated calls do nothing, so the provider checks and the
            // initial sort run only once.
            if(!base.is_inited)
            {
                this.is_loading = true;
                // The base call runs first; the steps below use provider and ims after it.
                base.InitEditor(provider, parentForm, ifsp, hint);

                // The image lists and sorter are set again here even though InitializeComponent
                // sets the image lists too.
                this.listView.SmallImageList = this.imageList;
                this.listView.LargeImageList = this.largeImageList;
                this.listView.ListViewItemSorter = this.ListViewSorter;
                this.listFilesToolStripMenuItem1.Visible = provider.SupportsCopyTable;

                // tabman is created here rather than in the constructor because it needs the
                // provider passed to this method.
                tabman = new TableManager(provider, this.ims);

                // Enable based on Provider Support
                this.btnNew.Enabled = provider.SupportNewTable;
                // Each toolbar button and menu item starts out enabled or disabled by a provider
                // flag; UpdateEditTools may later change several of these when the provider
                // supports editing tables.
                this.btnRelations.Enabled = provider.SupportRelations;
                this.btnDelete.Enabled = provider.SupportDropTable;
                this.btnEdit.Enabled = provider.SupportEditTable;
                this.editToolStripMenuItem.Enabled = provider.SupportEditTable;
                this.btnIndexes.Enabled = provider.SupportIndexes;
                this.indexesToolStripMenuItem.Enabled = provider.SupportIndexes;
                this.btnTriggers.Enabled = provider.SupportTriggers;
                this.deleteDataToolStripMenuItem.Enabled = provider.SupportDropTable;
                this.listFilesToolStripMenuItem1.Enabled = provider.SupportsCopyTable;
                this.deleteToolStripMenuItem.Enabled = provider.SupportDropTable;
                // Sorting happens before UpdateEditTools, so the tool states match the list as it
                // is shown.
                this.SortItems(this.listView);
                UpdateEditTools();
                this.is_loading = false;
            }
        }

        public override void SetFocus()
        {
            this.listView.Focus();
        }
        #endregion Override Properties

        #region Override Methods
        #endregion Override Methods

        #region Public Methods 

        /// <summary>
        /// Returns only the first selected row; with several rows selected, the others are ignored
        /// here. Returns null when nothing is selected.
        /// </summary>
        public ListViewItem GetSelectedItem()
        {
            if( this.listView.SelectedItems.Count > 0 )
            {
                return this.listView.SelectedItems[0];
            }

            return null;
        }

        /// <summary>
        /// Null when nothing is selected or when the selected row's Tag is not a TableData.
        /// </summary>
        private TableData GetSelectedTable()
        {
            ListViewItem item = this.GetSelectedItem();
            if( item == null )
            {
                return null;
            }
            return item.Tag as TableData;
        }

        /// <summary>
        /// Adds a ready-made row without setting its Tag, so GetSelectedTable returns null for such
        /// a row.
        /// </summary>
        public void AddItem(ListViewItem item )
        { 
            this.listView.Items.Add(item );
        }
        
        /// <summary>
        /// Fills the list with every table and selects the first row; the filter overload alone
        /// leaves the selection as the list leaves it.
        /// </summary>
        public void AddItems()
        { 
            this.AddItems("");
            this.SelectFirstItem(this.listView);
        }
        
        /// <summary>
        /// Rebuilds the list from scratch, keeping only tables whose names start with the filter
        /// text, ignoring case. Example: the filter "ord" keeps "Orders" and "ORDER_LINES" but not
        /// "CustOrders". An empty filter keeps every table.
        /// </summary>
        public void AddItems(string filter)
        { 
            if( this.DesignMode )
            { 
                return;
            }

            try 
            { 
                // BeginUpdate and EndUpdate wrap the clear and refill, so the list redraws once,
                // not once per row.
                this.listView.BeginUpdate();
                this.listView.Items.Clear();

                bool contains = (filter.Length > 0);

                foreach( TableData t in this.provider.Server.CurrentDatabase.Tables )
                {
                    if(contains)
                    {
                        if( t.Name.StartsWith( filter, StringComparison.OrdinalIgnoreCase ) )
                        { 
                            this.AddItem(t);
                        }
                    }
                    else
                    {
                        this.AddItem(t);
                    }
                }
            }
            finally 
            {
                // The finally block ends the update and refreshes the count label even when
                // reading the tables throws.
                this.listView.EndUpdate();
                this.RefreshItemsLabel();
            }
        }
        /// <summary>
        /// Builds one row whose sub-items follow the column order Name, Count, DataSize, Schema,
        /// Catalog; updateTableInfoToolStripMenuItem_Click relies on Count being sub-item 1 and
        /// DataSize sub-item 2.
        /// </summary>
        public void AddItem( TableData tableData )
        { 
            ListViewItem item = new ListViewItem( tableData.Name, 0 );
            // The item Name is the table name; Delete builds its confirmation text from it.
            item.Name = tableData.Name;
            item.Tag = tableData;
            item.SubItems.Add( tableData.Count.ToString() );
            item.SubItems.Add( tableData.DataSize );
            item.SubItems.Add( tableData.Schema );
            item.SubItems.Add( tableData.Catalog );
            this.listView.Items.Add( item );
        }

        /// <summary>
        /// Counts the rows currently shown, so a filtered list shows the filtered number, e.g. 12
        /// rows gives "12 Tables" and a single row gives "1 Tables".
        /// </summary>
        public void RefreshItemsLabel()
        {
            this.lblItemCount.Text = this.listView.Items.Count + " Tables";
        }

        /// <summary>
        /// Refreshes the tool states and shows the first selected table's data in the grid, or
        /// clears the grid when the selection becomes empty.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateEditTools();

            if( this.listView.SelectedItems.Count > 0 )
            {
                this.TableGrid.SelectedObject = this.listView.SelectedItems[0].Tag;
            }
            else
            {
                this.TableGrid.SelectedObject = null;
            }
        }

        /// <summary>
        /// When the provider cannot edit tables this returns before touching anything, so the
        /// states set in InitEditor stay. Otherwise six buttons follow the selection: all disabled
        /// for no rows, all enabled for one or more. In that case btnDelete, btnIndexes and
        /// btnTriggers become enabled by the selection alone, whatever their provider flags were in
        /// InitEditor.
        /// </summary>
        private void UpdateEditTools()
        {
            if( this.DesignMode )
            { 
                return;
            }

            if (!provider.SupportEditTable)
            {
                return;
            }

            if (this.listView.SelectedItems.Count == 0)
            {
                this.btnDelete.Enabled = false;
                this.btnEdit.Enabled = false;
                this.btnView.Enabled = false;
                this.btnColumns.Enabled = false;
                this.btnIndexes.Enabled = false;
                this.btnTriggers.Enabled = false;
                return;
            }
            else
            {
                this.btnDelete.Enabled = true;
                this.btnEdit.Enabled = true;
                this.btnView.Enabled = true;
                this.btnColumns.Enabled = true;
                this.btnIndexes.Enabled = true;
                this.btnTriggers.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the selected table's data through mainService.SelectData; Detailed is used for
        /// double click, Enter and View, and Custom for the query item. Nothing happens when
        /// iapp.CheckFreeVersion returns true or nothing is selected.
        /// </summary>
        private void ShowData(DataViewType viewType)
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            TableData td = this.GetSelectedTable() as TableData;
            if (td == null)
            {
                return; 
            }

            this.mainService.SelectData(td.Name, viewType, td);
        }

        /// <summary>
        /// Drops every selected table after a single confirmation listing all their names.
        /// </summary>
        private void Delete()
        {
            if( this.DesignMode )
            { 
                return;
            }

            if( this.listView.SelectedItems.Count == 0 )
            {
                return;
            }

            // Builds the name list for the question. Example: rows A and B give "A, B, ", and
            // TrimEnd removes the trailing comma and space to give "A, B".
            string sTables = "";
            foreach( ListViewItem item in this.listView.SelectedItems )
            {
                sTables += item.Name + ", ";
            }
            sTables = sTables.TrimEnd(',', ' ');                  

            DialogResult dr = this.ims.ShowQuestionDialog(
                string.Format(Localized.DeleteTable, sTables ));

            if( dr == DialogResult.Yes )
            {
                this.listView.BeginUpdate();
                // A row is removed from the list and mainService is told of the drop only when
                // tabman.DropDbObject returns true; rows whose drop fails stay.
                foreach( ListViewItem item in this.listView.SelectedItems )
                {
                    TableData td = item.Tag as TableData;
                    if( this.tabman.DropDbObject( td ) )
                    {
                        this.mainService.DropDbObjectData(td);
                        this.listView.Items.Remove( item );
                    }
                }
                this.listView.EndUpdate();
                // After the drop, mainService reloads the tables with PopulateTables(true).
                this.RefreshItems();
            }
        }

        /// <summary>
        /// Opens the table setup dialog for a new table; a table it reports is added through
        /// tsf_AddTable.
        /// </summary>
        private void NewTable()
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            using (TableSetupForm tsf = new TableSetupForm(Localized.TableNew, 
                this.ims, NApplication.Instance.GetActiveConnection()))
            { 
                // The handler is attached only while the modal dialog is open and detached before
                // the using block disposes the form.
                tsf.OnAddTable += new TableSetupForm.AddTable( this.tsf_AddTable );
                tsf.ShowDialog(this);
                tsf.OnAddTable -= new TableSetupForm.AddTable( this.tsf_AddTable );
            }
        }

        #endregion Public Methods 

        #region Private Methods
        protected virtual  void btnLargeIcon_Click(object sender, EventArgs e)
        {
            this.listView.View = System.Windows.Forms.View.LargeIcon;
        }

        protected virtual void btnSmallIcon_Click(object sender, EventArgs e)
        {
            this.listView.View = System.Windows.Forms.View.SmallIcon;
        }

        private void btnDetailed_Click(object sender, EventArgs e)
        {
            this.listView.View = System.Windows.Forms.View.Details;
        }

        /// <summary>
        /// Reads column information for the selected table from the active connection and shows it
        /// in a modal ColumnInfoForm.
        /// </summary>
        private void columnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TableData table = this.GetSelectedTable();
            if (table == null) return;

            DataTable dt = NApplication.Instance.GetActiveConnection().GetTableColumnInfo( ((TableData)table).Name );

            using (ColumnInfoForm tci = new ColumnInfoForm(table.Name))
            { 
                tci.PopulateData( dt );
                tci.ShowDialog(this);
            }
        }
        /// <summary>
        /// Opens an IndexManagerControl on the workbench for the selected table's name, with a wait
        /// cursor while it loads; both the toolbar button and the context item come here.
        /// </summary>
        private void btnIndexes_Click(object sender, EventArgs e)
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            TableData table = this.GetSelectedTable();
            if (table == null) return;

            Cursor.Current = Cursors.WaitCursor;
            this.mainService.AddWorkbenchControl<IndexManagerControl>(
                Cymevio.Database.Shared.Win.UI.Properties.Images.indexes16,
                "Indexes", "Manage Indexes", false, table.Name);
            Cursor.Current = Cursors.Default;

        }
        protected void btnNew_Click(object sender, EventArgs e)
        {
            NewTable();
        }

        /// <summary>
        /// Called by the setup dialog when it reports a new table. InitTableInfo runs before
        /// AddItem, which reads Count, DataSize, Schema and Catalog into the new row. The table
        /// then joins the database's table collection and is passed to mainService.
        /// </summary>
        private void tsf_AddTable(TableData table)
        {
            this.provider.InitTableInfo(table);
            this.AddItem(table);
            this.provider.Server.CurrentDatabase.Tables.Add(table);
            this.mainService.AddDbObjectData(table);
        }


        /// <summary>
        /// Renames the last edited row only when the text differs; old_item must already have been
        /// set by EditTable.
        /// </summary>
        void SetFindTool(string text)
        {
            if (this.old_item.Text != text)
            {
                this.old_item.Name = text;
                this.old_item.Text = text;
            }
        }


        protected void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ShowData(DataViewType.Detailed);
        }


        protected void btnEdit_Click(object sender, EventArgs e)
        {
            this.EditTable();
        }

        /// <summary>
        /// Edits exactly one table: no selection does nothing, and more than one shows a warning
        /// and stops.
        /// </summary>
        public void EditTable()
        {
            if(this.DesignMode)
            {
                return;
            }

            if( this.listView.SelectedItems.Count == 0)
            {
                return;
            }
            if( this.listView.SelectedItems.Count > 1)
            {
               this.ims.ShowWarningDialog("Can only edit one table at a time");
               return;
            }

            try
            { 
                this.old_item = this.listView.SelectedItems[0];

                using( TableSetupForm tsf = 
                    new TableSetupForm(Localized.TableEdit, this.ims, NApplication.Instance.GetActiveConnection()))
                { 
                    TableData td = this.old_item.Tag as TableData;
                    // Loads the table's data through the provider before the dialog is given the
                    // table.
                    provider.LoadTableData(td, false);

                    tsf.EditTable(td);
                    tsf.ShowDialog(this);
                    // After the dialog closes, the row's Tag and Text are replaced with the
                    // dialog's currentTableData, whatever the dialog result was.
                    this.old_item.Tag = tsf.currentTableData;
                    this.old_item.Text = tsf.currentTableData.Name;
                }
            }
            catch( Exception ex )
            {
                this.ims.ShowErrorDialog(ex);
            }
        }


        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.Delete();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            this.ShowData(DataViewType.Custom);
        }


        protected void btnView_Click(object sender, EventArgs e)
        {
            this.ShowData(DataViewType.Detailed);
        }

        /// <summary>
        /// Shows the selected row's object in the properties view under the prefix "Table: " and
        /// the row's name.
        /// </summary>
        protected void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.GetSelectedItem();
            if( item != null )
            {
                this.mainService.ShowProperties( "Table: ", item.Tag, item.Name );
            }
        }

        protected void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.NewTable();
        }

        protected void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Delete();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditTable();
        }

        /// <summary>
        /// Deletes the rows of the selected table, not the table itself. The user must answer Yes
        /// to the same question twice before tabman.DeleteData runs.
        /// </summary>
        private void delToolStripMenuItem_Click(object sender, EventArgs e)
        {

            TableData table = this.GetSelectedTable() as TableData;
            if (table == null)
            {
                return;
            }

            DialogResult qdr = this.ims.ShowQuestionDialog(Localized.DeleteData);

            if (qdr == DialogResult.Yes)
            {
                DialogResult dr = this.ims.ShowQuestionDialog(Localized.DeleteData);
                if (dr != DialogResult.Yes)
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                this.tabman.DeleteData(table);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Picks the "TableReport" report for the active connection's provider type and shows it
        /// for the selected table's name.
        /// </summary>
        private void reportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TableData table = this.GetSelectedTable() as TableData;
            if (table == null) 
            { 
                return;
            }

            ReportData report = ReportFactory.GetReport(NApplication.Instance.GetActiveConnection().ProviderType, "TableReport");
            this.mainService.ShowReport(report, table.Name);
        }

        /// <summary>
        /// Selects every row; each change raises SelectedIndexChanged, which refreshes the tools
        /// and the grid.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listView.Items)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Opens the data export dialog for the selected table's name only; unlike the SQL insert
        /// export, a multi-row selection is not used.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            TableData table = this.GetSelectedTable() as TableData;
            if (table == null)
            { 
                return;
            }

            DataExportDialog.Show(NApplication.Instance.GetActiveConnection(), null, 
                table.Name, this.ims);
        }

        /// <summary>
        /// Collects the Tag of every selected row into the export list, so several tables can be
        /// exported in one run. A Tag that is not a DbBaseData is added as null by the as-cast.
        /// </summary>
        private void exportSQLInsertsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            if (iapp.CheckFreeVersion())
            {
                return;
            }

            if (this.listView.SelectedItems.Count == 0)
            {
                return;
            }

            List<DbBaseData> dbObjects = new List<DbBaseData>(this.listView.SelectedItems.Count);

            foreach (ListViewItem item in this.listView.SelectedItems)
            {
                dbObjects.Add(item.Tag as DbBaseData);
            }


            // The dialog receives the application's saved SQL export settings.
            using (SQLExportDialog sqled = new SQLExportDialog(this.ims, 
                this.provider, dbObjects, NApplication.Instance.Settings.SqlExportSettings))
            {
                sqled.ShowDialog(this);
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        { 
            this.RefreshItems();            
        }

        /// <summary>
        /// Shared by the refresh button, the refresh menu item and Delete; mainService repopulates
        /// the tables instead of this control rebuilding its list.
        /// </summary>
        private void RefreshItems()
        {
            this.mainService.PopulateTables(true);
        }

        /// <summary>
        /// Enter opens the detailed data view, the same as a double click.
        /// </summary>
        private void listView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                this.ShowData(DataViewType.Detailed);
            }
        }

        /// <summary>
        /// Opens a TriggerManagerForm on the workbench for the selected table's name.
        /// </summary>
        private void triggersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            TableData table = this.GetSelectedTable() as TableData;
            if (table == null)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            this.mainService.AddWorkbenchControl<TriggerManagerForm>(
                Cymevio.Database.Shared.Win.UI.Properties.Images.Table_Trigger,
                "Triggers", "Manage Triggers on ", false, table.Name);
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Loads the selected table's data through the provider, then opens the copy dialog with
        /// that table, tabman and ims.
        /// </summary>
        private void copyTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TableData table = this.GetSelectedTable() as TableData;
            if (table == null)
            { 
                return;
            }

            this.provider.LoadTableData(table, false);

            using (TableCopyDialog dlg = new TableCopyDialog(table,
                this.tabman, this.ims))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Handles clicks on generateSQLToolStripMenuItem itself; the body is empty, so only its
        /// drop-down entries do anything.
        /// </summary>
        private void createSnippetToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Asks the provider for the selected table's constraints and shows them in a modal
        /// TableConstraintsForm.
        /// </summary>
        private void constraintsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TableData table = this.GetSelectedTable() as TableData;

            if (table == null)
            {
                return;
            }
            
            DataTable dt = this.provider.GetTableConstraints(table);

            using (TableConstraintsForm tcf = new TableConstraintsForm())
            {
                tcf.SetData(dt);
                tcf.ShowDialog(this);
            }            
        }


        private void createSQLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GenertateSQL(SqlStatement.Create);
        }

        private void updateSQLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GenertateSQL(SqlStatement.Update);
        }

        private void deleteSQLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GenertateSQL(SqlStatement.Delete);
        }

        private void queryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GenertateSQL(SqlStatement.Select);
        }

        /// <summary>
        /// Builds a Create, Update, Delete or Select statement for the selected table with
        /// SqlCreatorFactory and copies it to the clipboard; errors from building it are shown in a
        /// dialog.
        /// </summary>
        private void GenertateSQL(SqlStatement generateType)
        {
            TableData table = GetSelectedTable();

            if (table == null)
            {
                return;
            }

            try
            {
                string sql = SqlCreatorFactory.GetTableSql(provider, generateType, table);
                this.CopytoClipboard(sql);
            }
            catch (Exception ex)
            { 
                this.ims.ShowErrorDialog(ex);
            }

        }

        /// <summary>
        /// Copies the provider's definition text for the selected table to the clipboard; errors
        /// are shown in a dialog.
        /// </summary>
        private void copyTableDefinitionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TableData table = GetSelectedTable();

            if (table == null)
            {
                return;
            }

            try
            {
                string sql = provider.GetTableDefinition(table);
                this.CopytoClipboard(sql);
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
        }


        /// <summary>
        /// Opens the snippet manager on the user's Table\Template folder with tabman as the object
        /// manager. Any result other than an empty string is opened in a new SQL editor.
        /// </summary>
        private void CreateNewSnippet(object sender, EventArgs e)
        {
            BaseDbObjectManager dbom = this.tabman;
            string ss = TemplateManager.ShowSnippetManager(
                this.ifsp,
                this.provider,
                this.ims,
                dbom,
                this,
                ApplicationManager.GetSnippetPath( 
                    QueryType.User, @"Table\Template"), 
                "Create Table",
                DbObjectType.Table);

            if (ss != string.Empty)
            {
                this.mainService.AddQueryControl<SqlQueryControl>(
                    null, "SQL Editor",
                    "Execute a Custom Query Against the Database",
                    ss);
            }
        }
       
        /// <summary>
        /// Asks the provider to update the first selected table's information, then shows the new
        /// values in the grid and the Count and DataSize cells.
        /// </summary>
        private void updateTableInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if( this.DesignMode )
            { 
                return;
            }

            if (this.listView.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = this.listView.SelectedItems[0];

            TableData td = item.Tag as TableData;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.provider.UpdateTableInfo(td);
                // The row's Tag is assigned the same TableData it already held, so the grid and
                // the row keep showing one shared object.
                item.Tag = td;
                this.TableGrid.SelectedObject = td;

                this.listView.BeginUpdate();
                item.SubItems[1].Text = td.Count;
                item.SubItems[2].Text = td.DataSize;
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
            finally
            {
                this.listView.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        private void TableManagerControl_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens a ColumnManagerControl on the workbench for the first selected table's name; both
        /// the toolbar button and the context item come here.
        /// </summary>
        private void columnDesignerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            if (this.listView.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = this.listView.SelectedItems[0];

            TableData td = item.Tag as TableData;

            Cursor.Current = Cursors.WaitCursor;

            this.mainService.AddWorkbenchControl<ColumnManagerControl>(
                Cymevio.Database.Shared.Win.UI.Properties.Images.columns_16,
                "Columns", "Manage Columns on ", false, td.Name);

            Cursor.Current = Cursors.Default;


        }

        /// <summary>
        /// Each change to the filter text rebuilds the list through AddItems(filter).
        /// </summary>
        private void filterTableTextbox_TextChanged(object sender, EventArgs e)
        {
            this.AddItems(this.itemFilter.Text);
        }

        /// <summary>
        /// Opens the table's definition in a new SQL editor; btnEdit_Copy is wired here. The data
        /// is loaded first so Definition is filled, and when Definition is an empty string the
        /// table's ToString() text is used instead.
        /// </summary>
        private void viewSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {

            TableData table = this.GetSelectedTable();

            if (table == null)
            {
                return;
            }

            this.provider.LoadTableData(table, false); 
            
            string def = table.Definition == string.Empty ? table.ToString() : 
                table.Definition;

            this.mainService.AddQueryControl<SqlQueryControl>(
                                                            null, 
                                                            "Select ",
                                                            "Query view in SQL editor",
                                                            def);

        }

        /// <summary>
        /// Sorts by the clicked column with a new TableManagerComparer. Columns 0, 1 and 2 flip
        /// static flags on TableManagerComparer, so the direction carries over between clicks and
        /// between instances of this control. Columns 1 and 2 flip the same isRowsAscending flag
        /// and sort with sortByName false.
        /// </summary>
        private void TableManagerControl_ListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            bool ascending = true;
            bool sortByName = true;

            switch (e.Column)
            {
                case 0: // "Name":
                {
                    TableManagerComparer.isNameAscending = !TableManagerComparer.isNameAscending;
                    ascending = TableManagerComparer.isNameAscending;
                    break;
                }

                case 1:
                {
                    TableManagerComparer.isRowsAscending = !TableManagerComparer.isRowsAscending;
                    ascending = TableManagerComparer.isRowsAscending;
                    sortByName = false;
                    break;
                }

                case 2:
                {
                    sortByName = false;
                    TableManagerComparer.isRowsAscending = !TableManagerComparer.isRowsAscending;
                    ascending = TableManagerComparer.isRowsAscending;
                    break;
                }

                default:
                {
                    // ascending starts as true, so any column from 3 upward always sorts with
                    // ascending false and sortByName true.
                    ascending = !ascending;
                    break;
                }
            }


            // Replacing the sorter also replaces the ListViewSorter set in InitEditor for the rest
            // of this control's life.
            this.listView.ListViewItemSorter = new TableManagerComparer(e.Column,
                                                  ascending, sortByName);
        
            // Call the sort method to manually sort.
            this.listView.Sort();
        
        }

        /// <summary>
        /// Opens a RelationManagerControl on the workbench; unlike the other managers it receives
        /// the TableData object itself, which is null when nothing is selected.
        /// </summary>
        private void relationshipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iapp.CheckFreeVersion())
            {
                return;
            }

            TableData table = this.GetSelectedTable();

            Cursor.Current = Cursors.WaitCursor;
            this.mainService.AddWorkbenchControl<Cymevio.Database.Logic.Win.Table.RelationManagerControl>(
                Cymevio.Database.Shared.Win.UI.Properties.Images.table_relationship,
                "Table Relationship Manager",
                "Manage Table Relationships", 
                false,
                table);

            Cursor.Current = Cursors.Default;
        }

        #endregion Private Methods

        #region IDesignerControl Members

        /// <summary>
        /// Disposes components, and with it the context menu and image lists, before the base class
        /// disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns at once in design mode; otherwise it creates every control, sets resources and
        /// images, builds the context menu and toolbar, and wires each click, key and selection
        /// event to the handlers above. Layout is suspended while this runs and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            if (this.DesignMode)
            {
                return;
            }
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableManagerControl));
            this.listView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.queryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.generateSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.queryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.copyTableDefinitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listFilesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnDesignerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.reportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.exportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSQLInsertsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.updateTableInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.TableGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnNew = new DevComponents.DotNetBar.ButtonItem();
            this.newButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.newQueryItem = new DevComponents.DotNetBar.ButtonItem();
            this.btnEdit = new DevComponents.DotNetBar.ButtonItem();
            this.btnEdit_Edit = new DevComponents.DotNetBar.ButtonItem();
            this.btnEdit_Copy = new DevComponents.DotNetBar.ButtonItem();
            this.btnDelete = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.btnView = new DevComponents.DotNetBar.ButtonItem();
            this.btnColumns = new DevComponents.DotNetBar.ButtonItem();
            this.btnRelations = new DevComponents.DotNetBar.ButtonItem();
            this.btnIndexes = new DevComponents.DotNetBar.ButtonItem();
            this.btnTriggers = new DevComponents.DotNetBar.ButtonItem();
            this.lblItemCount = new DevComponents.DotNetBar.LabelItem();
            this.itemFilter = new DevComponents.DotNetBar.TextBoxItem();
            this.btnDetailed = new DevComponents.DotNetBar.ButtonItem();
            this.btnSmallIcon = new DevComponents.DotNetBar.ButtonItem();
            this.btnLargeIcon = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TableGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Border.Class = "ListViewBorder";
            this.listView.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            this.listView.LargeImageList = this.largeImageList;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TableManagerControl_ListViewColumnClick);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView_KeyPress);
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewDataToolStripMenuItem,
            this.queryToolStripMenuItem,
            this.toolStripMenuItem5,
            this.generateSQLToolStripMenuItem,
            this.listFilesToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.editToolStripMenuItem,
            this.columnDesignerToolStripMenuItem,
            this.indexesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.deleteDataToolStripMenuItem,
            this.toolStripMenuItem6,
            this.reportToolStripMenuItem,
            this.toolStripMenuItem4,
            this.exportDataToolStripMenuItem,
            this.toolStripMenuItem7,
            this.updateTableInfoToolStripMenuItem,
            this.columnsToolStripMenuItem,
            this.toolStripMenuItem8,
            this.selectAllToolStripMenuItem,
            this.toolStripMenuItem9,
            this.refreshToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenu";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // viewDataToolStripMenuItem
            // 
            this.viewDataToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.DataView_16;
            this.viewDataToolStripMenuItem.Name = "viewDataToolStripMenuItem";
            resources.ApplyResources(this.viewDataToolStripMenuItem, "viewDataToolStripMenuItem");
            this.viewDataToolStripMenuItem.Click += new System.EventHandler(this.btnView_Click);
            // 
            // queryToolStripMenuItem
            // 
            this.queryToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.DataView_16;
            this.queryToolStripMenuItem.Name = "queryToolStripMenuItem";
            resources.ApplyResources(this.queryToolStripMenuItem, "queryToolStripMenuItem");
            this.queryToolStripMenuItem.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // generateSQLToolStripMenuItem
            // 
            this.generateSQLToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createSQLToolStripMenuItem,
            this.updateSQLToolStripMenuItem,
            this.deleteSQLToolStripMenuItem,
            this.queryToolStripMenuItem1,
            this.toolStripMenuItem10,
            this.copyTableDefinitionToolStripMenuItem});
            this.generateSQLToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.sql_script_new16;
            this.generateSQLToolStripMenuItem.Name = "generateSQLToolStripMenuItem";
            resources.ApplyResources(this.generateSQLToolStripMenuItem, "generateSQLToolStripMenuItem");
            this.generateSQLToolStripMenuItem.Click += new System.EventHandler(this.createSnippetToolStripMenuItem_Click);
            // 
            // createSQLToolStripMenuItem
            // 
            this.createSQLToolStripMenuItem.Name = "createSQLToolStripMenuItem";
            resources.ApplyResources(this.createSQLToolStripMenuItem, "createSQLToolStripMenuItem");
            this.createSQLToolStripMenuItem.Click += new System.EventHandler(this.createSQLToolStripMenuItem_Click);
            // 
            // updateSQLToolStripMenuItem
            // 
            this.updateSQLToolStripMenuItem.Name = "updateSQLToolStripMenuItem";
            resources.ApplyResources(this.updateSQLToolStripMenuItem, "updateSQLToolStripMenuItem");
            this.updateSQLToolStripMenuItem.Click += new System.EventHandler(this.updateSQLToolStripMenuItem_Click);
            // 
            // deleteSQLToolStripMenuItem
            // 
            this.deleteSQLToolStripMenuItem.Name = "deleteSQLToolStripMenuItem";
            resources.ApplyResources(this.deleteSQLToolStripMenuItem, "deleteSQLToolStripMenuItem");
            this.deleteSQLToolStripMenuItem.Click += new System.EventHandler(this.deleteSQLToolStripMenuItem_Click);
            // 
            // queryToolStripMenuItem1
            // 
            this.queryToolStripMenuItem1.Name = "queryToolStripMenuItem1";
            resources.ApplyResources(this.queryToolStripMenuItem1, "queryToolStripMenuItem1");
            this.queryToolStripMenuItem1.Click += new System.EventHandler(this.queryToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // copyTableDefinitionToolStripMenuItem
            // 
            this.copyTableDefinitionToolStripMenuItem.Name = "copyTableDefinitionToolStripMenuItem";
            resources.ApplyResources(this.copyTableDefinitionToolStripMenuItem, "copyTableDefinitionToolStripMenuItem");
            this.copyTableDefinitionToolStripMenuItem.Click += new System.EventHandler(this.copyTableDefinitionToolStripMenuItem_Click);
            // 
            // listFilesToolStripMenuItem1
            // 
            this.listFilesToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.CopyHS;
            this.listFilesToolStripMenuItem1.Name = "listFilesToolStripMenuItem1";
            resources.ApplyResources(this.listFilesToolStripMenuItem1, "listFilesToolStripMenuItem1");
            this.listFilesToolStripMenuItem1.Click += new System.EventHandler(this.copyTableToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.edit16;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // columnDesignerToolStripMenuItem
            // 
            this.columnDesignerToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.columns_16;
            this.columnDesignerToolStripMenuItem.Name = "columnDesignerToolStripMenuItem";
            resources.ApplyResources(this.columnDesignerToolStripMenuItem, "columnDesignerToolStripMenuItem");
            this.columnDesignerToolStripMenuItem.Click += new System.EventHandler(this.columnDesignerToolStripMenuItem_Click);
            // 
            // indexesToolStripMenuItem
            // 
            this.indexesToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.indexes16;
            this.indexesToolStripMenuItem.Name = "indexesToolStripMenuItem";
            resources.ApplyResources(this.indexesToolStripMenuItem, "indexesToolStripMenuItem");
            this.indexesToolStripMenuItem.Click += new System.EventHandler(this.btnIndexes_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.delete_16;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // deleteDataToolStripMenuItem
            // 
            this.deleteDataToolStripMenuItem.Name = "deleteDataToolStripMenuItem";
            resources.ApplyResources(this.deleteDataToolStripMenuItem, "deleteDataToolStripMenuItem");
            this.deleteDataToolStripMenuItem.Click += new System.EventHandler(this.delToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // reportToolStripMenuItem
            // 
            this.reportToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.Reports_16x16;
            this.reportToolStripMenuItem.Name = "reportToolStripMenuItem";
            resources.ApplyResources(this.reportToolStripMenuItem, "reportToolStripMenuItem");
            this.reportToolStripMenuItem.Click += new System.EventHandler(this.reportToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // exportDataToolStripMenuItem
            // 
            this.exportDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem,
            this.exportSQLInsertsToolStripMenuItem});
            this.exportDataToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.export_data24_h;
            this.exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
            resources.ApplyResources(this.exportDataToolStripMenuItem, "exportDataToolStripMenuItem");
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // exportSQLInsertsToolStripMenuItem
            // 
            this.exportSQLInsertsToolStripMenuItem.Name = "exportSQLInsertsToolStripMenuItem";
            resources.ApplyResources(this.exportSQLInsertsToolStripMenuItem, "exportSQLInsertsToolStripMenuItem");
            this.exportSQLInsertsToolStripMenuItem.Click += new System.EventHandler(this.exportSQLInsertsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // updateTableInfoToolStripMenuItem
            // 
            this.updateTableInfoToolStripMenuItem.Name = "updateTableInfoToolStripMenuItem";
            resources.ApplyResources(this.updateTableInfoToolStripMenuItem, "updateTableInfoToolStripMenuItem");
            this.updateTableInfoToolStripMenuItem.Click += new System.EventHandler(this.updateTableInfoToolStripMenuItem_Click);
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            resources.ApplyResources(this.columnsToolStripMenuItem, "columnsToolStripMenuItem");
            this.columnsToolStripMenuItem.Click += new System.EventHandler(this.columnsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.select16_h;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.refresh_16x16;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // largeImageList
            // 
            this.largeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeImageList.ImageStream")));
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImageList.Images.SetKeyName(0, "table2");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "closed_folder.jpg");
            // 
            // TableGrid
            // 
            resources.ApplyResources(this.TableGrid, "TableGrid");
            this.TableGrid.GridLinesColor = System.Drawing.Color.DarkGray;
            this.TableGrid.Name = "TableGrid";
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNew,
            this.btnEdit,
            this.btnDelete,
            this.btnRefresh,
            this.btnView,
            this.btnColumns,
            this.btnRelations,
            this.btnIndexes,
            this.btnTriggers,
            this.lblItemCount,
            this.itemFilter,
            this.btnDetailed,
            this.btnSmallIcon,
            this.btnLargeIcon});
            this.bar1.Name = "bar1";
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabStop = false;
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.AutoCheckOnClick = true;
            this.btnNew.AutoExpandOnClick = true;
            this.btnNew.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnNew.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.new_document16;
            this.btnNew.Name = "btnNew";
            this.btnNew.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.newButtonItem,
            this.newQueryItem});
            // 
            // newButtonItem
            // 
            resources.ApplyResources(this.newButtonItem, "newButtonItem");
            this.newButtonItem.Name = "newButtonItem";
            this.newButtonItem.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // newQueryItem
            // 
            resources.ApplyResources(this.newQueryItem, "newQueryItem");
            this.newQueryItem.BeginGroup = true;
            this.newQueryItem.Name = "newQueryItem";
            this.newQueryItem.Click += new System.EventHandler(this.CreateNewSnippet);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.AutoExpandOnClick = true;
            this.btnEdit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnEdit.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.edit16;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnEdit_Edit,
            this.btnEdit_Copy});
            // 
            // btnEdit_Edit
            // 
            resources.ApplyResources(this.btnEdit_Edit, "btnEdit_Edit");
            this.btnEdit_Edit.Name = "btnEdit_Edit";
            this.btnEdit_Edit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnEdit_Copy
            // 
            resources.ApplyResources(this.btnEdit_Copy, "btnEdit_Copy");
            this.btnEdit_Copy.BeginGroup = true;
            this.btnEdit_Copy.Name = "btnEdit_Copy";
            this.btnEdit_Copy.Click += new System.EventHandler(this.viewSelectToolStripMenuItem_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BeginGroup = true;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDelete.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.delete_16;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRefresh.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.refresh_16x16;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // btnView
            // 
            this.btnView.BeginGroup = true;
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnView.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.DataView_16;
            this.btnView.Name = "btnView";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnColumns
            // 
            this.btnColumns.BeginGroup = true;
            resources.ApplyResources(this.btnColumns, "btnColumns");
            this.btnColumns.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnColumns.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.columns_16;
            this.btnColumns.Name = "btnColumns";
            this.btnColumns.Click += new System.EventHandler(this.columnDesignerToolStripMenuItem_Click);
            // 
            // btnRelations
            // 
            resources.ApplyResources(this.btnRelations, "btnRelations");
            this.btnRelations.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRelations.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.table_relationship;
            this.btnRelations.Name = "btnRelations";
            this.btnRelations.Click += new System.EventHandler(this.relationshipsToolStripMenuItem_Click);
            // 
            // btnIndexes
            // 
            resources.ApplyResources(this.btnIndexes, "btnIndexes");
            this.btnIndexes.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnIndexes.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.indexes16;
            this.btnIndexes.Name = "btnIndexes";
            this.btnIndexes.Click += new System.EventHandler(this.btnIndexes_Click);
            // 
            // btnTriggers
            // 
            resources.ApplyResources(this.btnTriggers, "btnTriggers");
            this.btnTriggers.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnTriggers.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.Table_Trigger;
            this.btnTriggers.Name = "btnTriggers";
            this.btnTriggers.Click += new System.EventHandler(this.triggersToolStripMenuItem_Click);
            // 
            // lblItemCount
            // 
            this.lblItemCount.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lblItemCount.Name = "lblItemCount";
            resources.ApplyResources(this.lblItemCount, "lblItemCount");
            // 
            // itemFilter
            // 
            this.itemFilter.BeginGroup = true;
            this.itemFilter.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.itemFilter.Name = "itemFilter";
            resources.ApplyResources(this.itemFilter, "itemFilter");
            this.itemFilter.TextBoxWidth = 100;
            this.itemFilter.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.itemFilter.TextChanged += new System.EventHandler(this.filterTableTextbox_TextChanged);
            // 
            // btnDetailed
            // 
            this.btnDetailed.BeginGroup = true;
            this.btnDetailed.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.application_view_detail;
            this.btnDetailed.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnDetailed.Name = "btnDetailed";
            resources.ApplyResources(this.btnDetailed, "btnDetailed");
            this.btnDetailed.Click += new System.EventHandler(this.btnDetailed_Click);
            // 
            // btnSmallIcon
            // 
            this.btnSmallIcon.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.application_view_icons;
            this.btnSmallIcon.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnSmallIcon.Name = "btnSmallIcon";
            resources.ApplyResources(this.btnSmallIcon, "btnSmallIcon");
            this.btnSmallIcon.Click += new System.EventHandler(this.btnSmallIcon_Click);
            // 
            // btnLargeIcon
            // 
            this.btnLargeIcon.Image = global::Cymevio.Database.Shared.Win.UI.Properties.Images.application_view_tile;
            this.btnLargeIcon.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnLargeIcon.Name = "btnLargeIcon";
            resources.ApplyResources(this.btnLargeIcon, "btnLargeIcon");
            this.btnLargeIcon.Click += new System.EventHandler(this.btnLargeIcon_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TableGrid);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.SizeChanged += new System.EventHandler(this.TableManagerControl_SizeChanged);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.expandableSplitter1, "expandableSplitter1");
            this.expandableSplitter1.ExpandableControl = this.panel1;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabStop = false;
            // 
            // TableManagerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Name = "TableManagerControl";
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TableGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion  IDesignerControl Members
    }
}
