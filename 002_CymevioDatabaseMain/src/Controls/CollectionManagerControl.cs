/*
 * Lists the current database's collections in a list view next to a property grid, and sends
 * toolbar and context-menu commands for the selected collection on to other services. InitEditor
 * creates the collection manager and the MongoProvider cast that the create, drop and index
 * commands use, so it has to run before them. AddItems builds one row per CollectionData and
 * stores that object in the row's Tag. The selection handler, the view, report, export and index
 * commands read it back through GetSelectedCollection. Many commands stop early when
 * iapp.CheckFreeVersion returns true. Creates and drops are passed on to mainService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Cymevio.Framework.Services;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Core.Collection;
using Cymevio.Database.Core.Database;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.Index;
using Cymevio.Database.Logic.Win.GridFS;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Main.BaseForms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework;
using Cymevio.Database.Logic.Report;

namespace Cymevio.Database.Main.Controls
{
    public class CollectionManagerControl : BaseWorkControl
    {
        /// <summary>
        /// Built in InitEditor from the provider and ims; DropSelectedCollections drops through it
        /// and CreateCollection passes it to the setup dialog.
        /// </summary>
        private CollectionManager collectionManager;
        /// <summary>
        /// The same provider passed to InitEditor, kept as MongoProvider so the drop-indexes and
        /// re-index handlers can call its index methods.
        /// </summary>
        private Cymevio.Database.Provider.MongoProvider mongoProvider;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Each row's Name is the collection name and its Tag is the CollectionData it was built
        /// from; selection, drop and every command handler depend on both.
        /// </summary>
        public DevComponents.DotNetBar.Controls.ListViewEx listView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ImageList imageListLarge;
        private DevComponents.DotNetBar.AdvPropertyGrid propertyGrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private DevComponents.DotNetBar.Bar barCollections;
        private DevComponents.DotNetBar.ButtonItem biDeleteCollection;
        private DevComponents.DotNetBar.ButtonItem biRefresh;
        private DevComponents.DotNetBar.ButtonItem biOpenAsTree;
        private DevComponents.DotNetBar.ButtonItem biNewCollection;
        private DevComponents.DotNetBar.LabelItem lblItemCount;
        private DevComponents.DotNetBar.ButtonItem biSmallIcon;
        private DevComponents.DotNetBar.ButtonItem biDataView;
        private DevComponents.DotNetBar.ButtonItem biLargeIcon;
        private DevComponents.DotNetBar.ButtonItem biDetailedView;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem showDataToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colRows;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitterLeft;
        private System.Windows.Forms.Panel panelEx2;
        private System.Windows.Forms.ToolStripMenuItem contextColumnView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem exportDataToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonItem biIndexManager;
        private System.Windows.Forms.ToolStripMenuItem contextMenuOpenCollViewNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem contextMenuOpenDataView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private DevComponents.DotNetBar.TextBoxItem txtItemFilter;
        private System.Windows.Forms.ToolStripMenuItem reIndexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dropIndexesToolStripMenuItem;

        public CollectionManagerControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the shared default view replaces the Details view
            // set by the designer.
            this.listView.View = RuntimeContextHelper.DefaultListView;
        }

        public override void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitEditor(provider, parentForm, ifsp, hint);

            this.listView.SmallImageList = this.imageList;
            this.listView.LargeImageList = this.imageListLarge;

            // Made after the base call, and then used by the create dialog and by drops.
            this.collectionManager = new CollectionManager(provider, ims);

            // The ifsp argument was already handed to the base; the field is then replaced with
            // the canned service from RuntimeContextHelper.
            this.ifsp = RuntimeContextHelper.GetCannedService<IFrameworkServiceProvider>();
            // A direct cast, so a provider that is not a MongoProvider makes InitEditor throw
            // InvalidCastException.
            this.mongoProvider = (MongoProvider)provider;

            UpdateControlStates();
        }

        /// <summary>
        /// Returns the first entry of SelectedItems when several rows are selected, and null when
        /// none are, so callers must check for null.
        /// </summary>
        public ListViewItem GetSelectedItem()
        {
            if (this.listView.SelectedItems.Count == 0)
                return null;

            return this.listView.SelectedItems[0] as ListViewItem;
        }

        /// <summary>
        /// Null either when nothing is selected or when the first selected row's Tag is not a
        /// CollectionData; every command handler returns early on null.
        /// </summary>
        private Cymevio.Database.Provider.Mongo.Data.CollectionData GetSelectedCollection()
        {
            ListViewItem item = this.GetSelectedItem();
            if (item == null)
                return null;

            return item.Tag as Cymevio.Database.Provider.Mongo.Data.CollectionData;
        }

        public void ClearItems()
        {
            this.listView.Items.Clear();
        }

        /// <summary>
        /// Unfiltered fill that then selects the first row; the filter box calls the overload below
        /// directly and so does not move the selection.
        /// </summary>
        public void AddItems()
        {
            this.AddItems("");

            base.SelectFirstItem(this.listView);
        }

        /// <summary>
        /// Rebuilds the whole list from the current database's collections, so rows added earlier
        /// by hand are cleared too.
        /// </summary>
        public void AddItems(string filter)
        {
            // BeginUpdate and EndUpdate wrap the clear and every add so the list repaints once and
            // not once per collection.
            this.listView.BeginUpdate();
            this.listView.Items.Clear();

            // An empty filter keeps every collection. Otherwise a name must start with the filter
            // text, ignoring case: filter "us" keeps "Users" and "usage" but drops "bonus".
            bool isFilter = filter.Length > 0;

            foreach (Cymevio.Database.Provider.Mongo.Data.CollectionData colData in this.provider.Server.CurrentDatabase.Collections)
            {
                if (isFilter)
                {
                    if (colData.Name.StartsWith(filter, StringComparison.OrdinalIgnoreCase))
                        this.AddItem(colData);
                }
                else
                    this.AddItem(colData);
            }

            this.listView.EndUpdate();

            // Done after EndUpdate so the label counts the rows that passed the filter, not every
            // collection.
            this.RefreshItemsLabel();
        }

        /// <summary>
        /// Image index 0 is the single image loaded into both image lists. The row name and Tag set
        /// here are what selection and drop read later.
        /// </summary>
        public void AddItem(Cymevio.Database.Provider.Mongo.Data.CollectionData colData)
        {
            ListViewItem item = new ListViewItem(colData.Name, 0);
            item.Name = colData.Name;
            item.Tag = colData;

            // Groups come from the designer in a fixed order. Index 1 holds system collections and
            // index 0 holds the rest, so reordering those groups moves rows into the wrong
            // section.
            if (colData.CollectionType == Cymevio.Database.Provider.Mongo.Data.CollectionType.SystemCollection)
                item.Group = this.listView.Groups[1];
            else
                item.Group = this.listView.Groups[0];
                        
            // These two sub-items fill the second and third columns, in the same order as the
            // column headers.
            item.SubItems.Add(colData.Count);
            item.SubItems.Add(colData.StorageSize);

            this.listView.Items.Add(item);
        }

        public void RefreshItemsLabel()
        {
            // The count is the number of rows on screen, which is the filtered number while the
            // filter box has text.
            this.lblItemCount.Text = this.listView.Items.Count + Consts.id_gr9;
        }

        void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateControlStates();

            // The property grid shows the first selected row's CollectionData, or clears when the
            // selection is empty.
            if (this.listView.SelectedItems.Count > 0)
                this.propertyGrid.SelectedObject = this.listView.SelectedItems[0].Tag;
            else
                this.propertyGrid.SelectedObject = null;
        }

        private void UpdateControlStates()
        {
            int indexCount = this.listView.SelectedItems.Count;
        }

        private void ShowData(DataViewType viewType)
        {
            // The free-version check runs first, so nothing is opened when it returns true.
            if (this.iapp.CheckFreeVersion())
                return;

            CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            // Sends the collection name, the chosen view type and the CollectionData itself to the
            // main service, which opens the view.
            this.mainService.SelectData(colData.Name, viewType, colData);
        }

        private void DropSelectedCollections()
        {
            if (this.listView.SelectedItems.Count == 0)
                return;

            // Builds the names of all selected rows for the confirmation text. Trailing commas and
            // spaces are then trimmed off the end of the joined string.
            string itemNames = "";
            foreach (ListViewItem item in this.listView.SelectedItems)
                itemNames = itemNames + item.Name + Consts.id_gr10;

            itemNames = itemNames.TrimEnd(',', ' ');

            DialogResult result = this.ims.ShowQuestionDialog(
                String.Format(Localized.DropCollection, itemNames));

            if (result == DialogResult.Yes)
            {
                this.listView.BeginUpdate();

                // Collections are dropped one by one in selection order, and a row is removed only
                // when DropDbObject returns true.
                foreach (ListViewItem item in this.listView.SelectedItems)
                {
                    Cymevio.Database.Provider.Mongo.Data.CollectionData colData = item.Tag as Cymevio.Database.Provider.Mongo.Data.CollectionData;

                    // A system collection shows an error and ends the loop. Collections earlier in
                    // the selection stay dropped, and later ones are not tried.
                    if (colData.IsSystemCollection)
                    {
                        this.ims.ShowErrorDialog(Consts.id_gr11 + colData.Name);
                        break;
                    }

                    if (this.collectionManager.DropDbObject(item.Name))
                    {
                        this.listView.Items.Remove(item);

                        // Tells the main service about each drop that succeeded so its own lists
                        // can remove the collection.
                        this.mainService.DropDbObjectData(colData);
                    }
                }

                this.listView.EndUpdate();

                // After the loop the main service repopulates its tables with true, whether or not
                // every drop succeeded.
                this.RefreshTables();
            }
        }

        private void CreateCollection()
        {
            try
            {
                // The using block disposes the dialog whether it closes with OK or Cancel.
                using (CollectionSetupForm dlg = new CollectionSetupForm(collectionManager, provider, ims))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        string collName = dlg.CollectionName;

                        // A new CollectionData is built from the dialog's name only, so the new
                        // row's count and size columns come from that fresh object and not from
                        // the server.
                        Cymevio.Database.Provider.Mongo.Data.CollectionData colData = new Cymevio.Database.Provider.Mongo.Data.CollectionData(collName, this.provider);

                        colData.Name = collName;

                        // The row is added directly, without applying the current filter text, and
                        // the count label is updated by hand since AddItems is not called.
                        this.AddItem(colData);
                        this.RefreshItemsLabel();

                        this.mainService.AddDbObjectData(colData);
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception from the dialog or from building the row ends up here as an error
                // dialog and is not rethrown.
                this.ims.ShowErrorDialog(exp);
            }
        }

        #region Event Handlers

        protected virtual void btnLargeIcon_Click(object sender, EventArgs e)
        {
            this.listView.View = View.LargeIcon;
        }

        protected virtual void btnSmallIcon_Click(object sender, EventArgs e)
        {
            this.listView.View = View.List;
        }

        void innerbtnDetailedView_Click(object sender, EventArgs e)
        {
            this.listView.View = View.Details;
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            this.CreateCollection();
        }

        /// <summary>
        /// Adds only the row; the count label is left as it was.
        /// </summary>
        void OnCollectionCreated(Cymevio.Database.Provider.Mongo.Data.CollectionData collData)
        {
            this.AddItem(collData);
        }

        /// <summary>
        /// Double-click, Enter and the tree-view menu item all open the same tree view of the
        /// selected collection.
        /// </summary>
        protected void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ShowData(DataViewType.TreeView);
        }

        void openAsTree_Click(object sender, EventArgs e)
        {
            this.ShowData(DataViewType.TreeView);
        }

        protected void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.GetSelectedItem();
            if (item != null)
                this.mainService.ShowProperties(Consts.id_gr12, item.Tag, item.Name);
        }

        protected void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateCollection();
        }

        protected void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DropSelectedCollections();
        }

        void Bar_showReport(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            Cymevio.Database.Provider.Mongo.Data.CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            // The report is looked up by the current provider type and a fixed name; if no report
            // is found, nothing is shown.
            ReportData report = ReportFactory.GetReport(RuntimeContextHelper.GetDataContext().ProviderType, "Db Information");
            if (report == null)
                return;

            this.mainService.ShowReport(report, colData.Name);
        }

        /// <summary>
        /// Selecting every row raises SelectedIndexChanged, which points the property grid at the
        /// first selected row.
        /// </summary>
        void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listView.Items)
                item.Selected = true;
        }

        void innerbtnRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshTables();
        }

        /// <summary>
        /// The refresh goes through the main service and not through AddItems, so this list depends
        /// on the main service to reload it.
        /// </summary>
        void RefreshTables()
        {
            this.mainService.PopulateTables(true);
        }

        void listView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The carriage return is the character that Enter produces in KeyPress.
            if (e.KeyChar == '\r')
                this.ShowData(DataViewType.TreeView);
        }

        void showTree_Click(object sender, EventArgs e)
        {
            this.ShowData(DataViewType.TreeView);
        }

        void innerbtnDataView_Click(object sender, EventArgs e)
        {
            // ShowData checks the free version again, so this first check only ends things sooner.
            if (this.iapp.CheckFreeVersion())
                return;

            this.ShowData(DataViewType.DataView);
        }

        void innerbtnCrosstabView_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            this.ShowData(DataViewType.CrosstabView);
        }

        void indexManager_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            // The selected collection's name is passed as the hint for the new index manager
            // control.
            this.mainService.AddWorkbenchControl<MongoIndexManagerControl>(Images.indexes16, Consts.id_gr14, Consts.id_gr15, false, colData.Name);
        }

        void contextMenuReport_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            // The result of GetReport goes to ShowReport without a null check, unlike the Db
            // Information handler.
            ReportData report = ReportFactory.GetReport(RuntimeContextHelper.GetDataContext().ProviderType, "Collection Structure");

            this.mainService.ShowReport(report, colData.Name);
        }

        void innerbtnExportData_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            // Only the collection name is passed for export; the third argument is null.
            DataExportDialog.Show(this.provider, this.ims, null, colData.Name, false);
        }

        void gridFSManager_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            // Opens the GridFS manager even with no selection; the first entry of the hint list is
            // then an empty string.
            string firstCollName = "";

            CollectionData colData = this.GetSelectedCollection();
            if (colData != null)
                firstCollName = colData.Name;

            int pagingCount = RuntimeContextHelper.Settings.GeneralSettings.SqlPagingCount;
            
            // The hint list holds the collection name first and the configured paging count
            // second.
            List<object> list = new List<object>();
            list.Add(firstCollName);
            list.Add(pagingCount);

            this.mainService.AddWorkbenchControl<GFSManagerControl>(Images.GridFS_16,Consts.id_gr16, Consts.id_gr17, false, list);
        }

        void panelEx2_SizeChanged(object sender, EventArgs e)
        {
        }

        void txtItemFilter_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change to the filter text, rebuilding the whole list each time.
            this.AddItems(this.txtItemFilter.Text);
        }

        void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The sort direction for the Name and Rows headers lives in static fields on
            // CollectionManagerComparer, so it is shared by all instances of this control and
            // flips on each click.
            bool isAscending = true;
            string headerName = ((ListView)sender).Columns[e.Column].Text;

            switch (headerName)
            {
                case Consts.id_gr18:
                    CollectionManagerComparer.isNameAscending = !CollectionManagerComparer.isNameAscending;
                    isAscending = CollectionManagerComparer.isNameAscending;
                    break;

                case Consts.id_gr19:
                    CollectionManagerComparer.isRowsAscending = !CollectionManagerComparer.isRowsAscending;
                    isAscending = CollectionManagerComparer.isRowsAscending;
                    break;

                default:
                    // Any other column starts from true and is flipped here, so it always sorts
                    // with false, whatever the earlier clicks were.
                    isAscending = !isAscending;
                    break;
            }

            // A new comparer is set on each click; setting ListViewItemSorter already sorts the
            // list, and Sort runs it once more.
            this.listView.ListViewItemSorter = new CollectionManagerComparer(e.Column, isAscending, true);
            this.listView.Sort();
        }

        void dropIndexesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            try
            {
                // The string returned by the provider is shown as is in an info dialog, and any
                // exception is shown in an error dialog.
                string addedCols = this.mongoProvider.DropAllIndexes(colData);

                this.ims.ShowInfoDialog(addedCols);
            }
            catch (Exception exp)
            {
                this.ims.ShowErrorDialog(exp);
            }
        }

        void reIndexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.iapp.CheckFreeVersion())
                return;

            CollectionData colData = this.GetSelectedCollection();

            if (colData == null)
                return;

            try
            {
                // Same pattern as dropping indexes: the string from ReIndex goes to an info
                // dialog, and exceptions go to an error dialog.
                string addedCols = this.mongoProvider.ReIndex(colData);

                this.ims.ShowInfoDialog(addedCols);
            }
            catch (Exception exp)
            {
                this.ims.ShowErrorDialog(exp);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectionManagerControl));
            this.listView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colRows = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.contextColumnView = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuOpenCollViewNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuOpenDataView = new System.Windows.Forms.ToolStripMenuItem();
            this.showDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.propertyGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
            this.barCollections = new DevComponents.DotNetBar.Bar();
            this.biNewCollection = new DevComponents.DotNetBar.ButtonItem();
            this.biDeleteCollection = new DevComponents.DotNetBar.ButtonItem();
            this.biRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.biOpenAsTree = new DevComponents.DotNetBar.ButtonItem();
            this.biDataView = new DevComponents.DotNetBar.ButtonItem();
            this.biIndexManager = new DevComponents.DotNetBar.ButtonItem();
            this.lblItemCount = new DevComponents.DotNetBar.LabelItem();
            this.txtItemFilter = new DevComponents.DotNetBar.TextBoxItem();
            this.biDetailedView = new DevComponents.DotNetBar.ButtonItem();
            this.biSmallIcon = new DevComponents.DotNetBar.ButtonItem();
            this.biLargeIcon = new DevComponents.DotNetBar.ButtonItem();
            this.expandableSplitterLeft = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelEx2 = new System.Windows.Forms.Panel();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.exportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dropIndexesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barCollections)).BeginInit();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            // 
            // 
            // 
            this.listView.Border.Class = "ListViewBorder";
            this.listView.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colRows,
            this.columnHeader1});
            this.listView.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            this.listView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listView.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listView.Groups1")))});
            this.listView.LargeImageList = this.imageListLarge;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView_KeyPress);
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            // 
            // colRows
            // 
            resources.ApplyResources(this.colRows, "colRows");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.toolStripSeparator10,
            this.contextColumnView,
            this.contextMenuOpenCollViewNew,
            this.toolStripSeparator12,
            this.contextMenuOpenDataView,
            this.dropIndexesToolStripMenuItem,
            this.reIndexToolStripMenuItem,
            this.toolStripSeparator9,
            this.showDataToolStripMenuItem,
            this.toolStripSeparator3,
            this.exportDataToolStripMenuItem,
            this.newToolStripMenuItem,
            this.toolStripSeparator1,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.refreshToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::Cymevio.Database.Main.Images.tree16;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.openAsTree_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // contextColumnView
            // 
            this.contextColumnView.Image = global::Cymevio.Database.Main.Images.DataView_16;
            this.contextColumnView.Name = "contextColumnView";
            resources.ApplyResources(this.contextColumnView, "contextColumnView");
            this.contextColumnView.Click += new System.EventHandler(this.innerbtnDataView_Click);
            // 
            // contextMenuOpenCollViewNew
            // 
            this.contextMenuOpenCollViewNew.Image = global::Cymevio.Database.Main.Images.DataView_16;
            this.contextMenuOpenCollViewNew.Name = "contextMenuOpenCollViewNew";
            resources.ApplyResources(this.contextMenuOpenCollViewNew, "contextMenuOpenCollViewNew");
            this.contextMenuOpenCollViewNew.Click += new System.EventHandler(this.innerbtnCrosstabView_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // contextMenuOpenDataView
            // 
            this.contextMenuOpenDataView.Image = global::Cymevio.Database.Main.Images.indexes16;
            this.contextMenuOpenDataView.Name = "contextMenuOpenDataView";
            resources.ApplyResources(this.contextMenuOpenDataView, "contextMenuOpenDataView");
            this.contextMenuOpenDataView.Click += new System.EventHandler(this.indexManager_Click);
            // 
            // showDataToolStripMenuItem
            // 
            this.showDataToolStripMenuItem.Image = global::Cymevio.Database.Main.Images.delete_16;
            this.showDataToolStripMenuItem.Name = "showDataToolStripMenuItem";
            resources.ApplyResources(this.showDataToolStripMenuItem, "showDataToolStripMenuItem");
            this.showDataToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Image = global::Cymevio.Database.Main.Images.select16_h;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = global::Cymevio.Database.Main.Images.Reports_16x16;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Click += new System.EventHandler(this.contextMenuReport_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Cymevio.Database.Main.Images.refresh_16x16;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.innerbtnRefresh_Click);
            // 
            // imageListLarge
            // 
            this.imageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLarge.ImageStream")));
            this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLarge.Images.SetKeyName(0, "");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.propertyGrid.GridLinesColor = System.Drawing.Color.DarkGray;
            this.propertyGrid.Name = "propertyGrid";
            // 
            // barCollections
            // 
            resources.ApplyResources(this.barCollections, "barCollections");
            this.barCollections.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biNewCollection,
            this.biDeleteCollection,
            this.biRefresh,
            this.biOpenAsTree,
            this.biDataView,
            this.biIndexManager,
            this.lblItemCount,
            this.txtItemFilter,
            this.biDetailedView,
            this.biSmallIcon,
            this.biLargeIcon});
            this.barCollections.Name = "barCollections";
            this.barCollections.Stretch = true;
            this.barCollections.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barCollections.TabStop = false;
            // 
            // biNewCollection
            // 
            this.biNewCollection.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biNewCollection.Image = global::Cymevio.Database.Main.Images.new_document16;
            this.biNewCollection.Name = "biNewCollection";
            resources.ApplyResources(this.biNewCollection, "biNewCollection");
            this.biNewCollection.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // biDeleteCollection
            // 
            this.biDeleteCollection.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDeleteCollection.Image = global::Cymevio.Database.Main.Images.delete_16;
            this.biDeleteCollection.Name = "biDeleteCollection";
            resources.ApplyResources(this.biDeleteCollection, "biDeleteCollection");
            this.biDeleteCollection.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // biRefresh
            // 
            this.biRefresh.BeginGroup = true;
            this.biRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biRefresh.Image = global::Cymevio.Database.Main.Images.refresh_16x16;
            this.biRefresh.Name = "biRefresh";
            resources.ApplyResources(this.biRefresh, "biRefresh");
            this.biRefresh.Click += new System.EventHandler(this.innerbtnRefresh_Click);
            // 
            // biOpenAsTree
            // 
            this.biOpenAsTree.BeginGroup = true;
            this.biOpenAsTree.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biOpenAsTree.Image = global::Cymevio.Database.Main.Images.tree16;
            this.biOpenAsTree.Name = "biOpenAsTree";
            resources.ApplyResources(this.biOpenAsTree, "biOpenAsTree");
            this.biOpenAsTree.Click += new System.EventHandler(this.openAsTree_Click);
            // 
            // biDataView
            // 
            this.biDataView.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDataView.Image = global::Cymevio.Database.Main.Images.DataView_16;
            this.biDataView.Name = "biDataView";
            resources.ApplyResources(this.biDataView, "biDataView");
            this.biDataView.Click += new System.EventHandler(this.innerbtnDataView_Click);
            // 
            // biIndexManager
            // 
            this.biIndexManager.BeginGroup = true;
            this.biIndexManager.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biIndexManager.Image = global::Cymevio.Database.Main.Images.indexes16;
            this.biIndexManager.Name = "biIndexManager";
            resources.ApplyResources(this.biIndexManager, "biIndexManager");
            this.biIndexManager.Click += new System.EventHandler(this.indexManager_Click);
            // 
            // lblItemCount
            // 
            this.lblItemCount.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lblItemCount.Name = "lblItemCount";
            resources.ApplyResources(this.lblItemCount, "lblItemCount");
            // 
            // txtItemFilter
            // 
            this.txtItemFilter.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.txtItemFilter.Name = "txtItemFilter";
            resources.ApplyResources(this.txtItemFilter, "txtItemFilter");
            this.txtItemFilter.TextBoxWidth = 80;
            this.txtItemFilter.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtItemFilter.TextChanged += new System.EventHandler(this.txtItemFilter_TextChanged);
            // 
            // biDetailedView
            // 
            this.biDetailedView.BeginGroup = true;
            this.biDetailedView.Image = global::Cymevio.Database.Main.Images.application_view_detail;
            this.biDetailedView.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.biDetailedView.Name = "biDetailedView";
            resources.ApplyResources(this.biDetailedView, "biDetailedView");
            this.biDetailedView.Click += new System.EventHandler(this.innerbtnDetailedView_Click);
            // 
            // biSmallIcon
            // 
            this.biSmallIcon.Image = global::Cymevio.Database.Main.Images.application_view_icons;
            this.biSmallIcon.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.biSmallIcon.Name = "biSmallIcon";
            resources.ApplyResources(this.biSmallIcon, "biSmallIcon");
            this.biSmallIcon.Click += new System.EventHandler(this.btnSmallIcon_Click);
            // 
            // biLargeIcon
            // 
            this.biLargeIcon.Image = global::Cymevio.Database.Main.Images.application_view_tile;
            this.biLargeIcon.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.biLargeIcon.Name = "biLargeIcon";
            resources.ApplyResources(this.biLargeIcon, "biLargeIcon");
            this.biLargeIcon.Click += new System.EventHandler(this.btnLargeIcon_Click);
            // 
            // expandableSplitterLeft
            // 
            this.expandableSplitterLeft.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitterLeft.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.expandableSplitterLeft, "expandableSplitterLeft");
            this.expandableSplitterLeft.ExpandableControl = this.panelEx2;
            this.expandableSplitterLeft.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitterLeft.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitterLeft.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterLeft.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitterLeft.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterLeft.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitterLeft.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterLeft.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitterLeft.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitterLeft.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterLeft.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterLeft.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitterLeft.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitterLeft.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterLeft.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitterLeft.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitterLeft.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterLeft.Name = "expandableSplitterLeft";
            this.expandableSplitterLeft.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitterLeft.TabStop = false;
            // 
            // panelEx2
            // 
            this.panelEx2.Controls.Add(this.propertyGrid);
            resources.ApplyResources(this.panelEx2, "panelEx2");
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.SizeChanged += new System.EventHandler(this.panelEx2_SizeChanged);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // exportDataToolStripMenuItem
            // 
            this.exportDataToolStripMenuItem.Image = global::Cymevio.Database.Main.Images.export_data16_h;
            this.exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
            resources.ApplyResources(this.exportDataToolStripMenuItem, "exportDataToolStripMenuItem");
            this.exportDataToolStripMenuItem.Click += new System.EventHandler(this.innerbtnExportData_Click);
            // 
            // reIndexToolStripMenuItem
            // 
            this.reIndexToolStripMenuItem.Name = "reIndexToolStripMenuItem";
            resources.ApplyResources(this.reIndexToolStripMenuItem, "reIndexToolStripMenuItem");
            this.reIndexToolStripMenuItem.Click += new System.EventHandler(this.reIndexToolStripMenuItem_Click);
            // 
            // dropIndexesToolStripMenuItem
            // 
            this.dropIndexesToolStripMenuItem.Name = "dropIndexesToolStripMenuItem";
            resources.ApplyResources(this.dropIndexesToolStripMenuItem, "dropIndexesToolStripMenuItem");
            this.dropIndexesToolStripMenuItem.Click += new System.EventHandler(this.dropIndexesToolStripMenuItem_Click);
            // 
            // CollectionManagerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.expandableSplitterLeft);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.barCollections);
            this.Name = "CollectionManagerControl";
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barCollections)).EndInit();
            this.panelEx2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Disposing the components container releases the context menu and both image lists
        /// created with it, and then the base class disposes the child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
