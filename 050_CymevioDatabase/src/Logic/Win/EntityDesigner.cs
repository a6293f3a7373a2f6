/*
 * Shows the current database's tables, collections and relations as an entity diagram, drawn by a
 * WPF designer control hosted in this WinForms work control through an ElementHost. InitControl
 * takes the connection and a DiagramData hint: saved diagram bytes are opened as they are, and
 * otherwise AddEntities loads schema and relations from the provider and lays the tables out. The
 * designer calls back into DeleteItems, and its change event and the provider's table-added event
 * keep the dirty flag and the shapes in step. Save serialises the diagram into diaInfo and writes
 * it through the IFileSystem service, while Open reads an .erd file and Export writes an image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using DevComponents.DotNetBar;


using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Core.Schema;
using Cymevio.Database.Core.Table;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Framework.Services;
using Cymevio.Database.DiagramDesigner;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Table;
using Cymevio.Database.Logic.Win.UI;

namespace Cymevio.Database.Logic.Win
{
    public partial class EntityDesigner : BaseWorkControl ,IDesignerEventsCallback
    {

        #region Member Variables
        /// <summary>
        /// Set in InitControl; Save depends on it, so InitControl has to run before any save.
        /// </summary>
        private IFileSystem _ifs;
        private TableManager _tableManager;
        private IContainer components;
        private Bar bar1;
        private ButtonItem btnRefresh;
        private LabelItem lbItems;
        private ElementHost elementHost1;
        private DesignerControl designerControl1;
        private ButtonItem btnSave;
        private CircularProgressItem circularProgressItem1;
        private ButtonItem btnExport;
        private SliderItem sliderItem1;
        private LabelItem lbInfo;
        private ButtonItem btnOpen;
        /// <summary>
        /// Replaced by the hint in InitControl and by a new instance in OpenFile; it carries the
        /// target file path and the serialised diagram bytes.
        /// </summary>
        private DiagramData diaInfo = new DiagramData();
        /// <summary>
        /// Shared by the Open dialog and the IFileSystem save call, so both offer the same .erd
        /// choice.
        /// </summary>
        private readonly string filter="ERDiagram File(*.erd)|*.erd|All Files (*.*)|*.*";
        #endregion Member Variables

        #region Constructors
        public EntityDesigner()
        {
           
            InitializeComponent();
            // Registering this control as callback routes the designer's delete requests to
            // DeleteItems.
            designerControl1.SetCallback(this);
            designerControl1.OnItemDoubleClick += OnItemDoubleClick;
            designerControl1.OnItemClick += OnItemClick;

             
        }
        #endregion Constructors
        #region IDesignerEventsCallback Implementation
        /// <summary>
        /// Asks once for the whole selection; on Yes each table is dropped and true is returned, so
        /// the designer may remove the shapes. Returns false on No, or after showing the error when
        /// a Drop throws; tables dropped before the failing one stay dropped. An empty list
        /// answered Yes returns true without marking the control dirty.
        /// </summary>
        public bool DeleteItems(List<DbTable> items)
        {
           
            try
            {
                Cymevio.Common.Framework.Data.NMessageBoxResult dlgAnswer = ims.ShowQuestionDialog("Do you really want to delete selected tables from database?");
                if (dlgAnswer == Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                {
                    foreach (DbTable item in items)
                    {
                        base.IsDirty = true;
                        item.Drop();
                    }
                    return true;

                }
                
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
            return false;
            
        }
        #endregion IDesignerEventsCallback Implementation
        #region Events Implementation
        private void OnDesignerChangedEvent(object sender)
        {
            base.IsDirty = true;
        }
        private void OnItemClick(DesignerItem designerItem)
        {
        }
        private void OnItemDoubleClick(DesignerItem designerItem)
        {
        }
        #endregion Events Implementation
        #region Methods Implementation
        #region Base Methods
        public override void InitControl(Form parent, ConnectionData cd, DockContainerItem dockItem, IFrameworkServiceProvider ifsp, object hint)
        {
            // Runs first because provider, ims and ifsp used below are filled in by the base
            // class.
            base.InitControl(parent, cd, dockItem, ifsp, hint);
            _ifs = base.ifsp.GetService<IFileSystem>();

            if (cd != null)
            {
                this.lbInfo.Image = cd.Image16;
                this.lbInfo.Text = cd.Provider.CurrentDatabaseName + "-" + cd.ConnectionName;
            }
            // The hint has to be a non-null DiagramData; the cast throws for other types and a
            // null hint fails when the title is built.
            diaInfo = (DiagramData)hint;
            _tableManager = new TableManager(provider,ims);
            // New tables in the provider's collection are drawn at once; the removal handler does
            // nothing, so dropped tables keep their shapes until a refresh.
            provider.CurrentDatabase[DbObjectType.Table].OnItemAdded += EntityDesigner_OnItemAdded;
            provider.CurrentDatabase[DbObjectType.Table].OnItemRemoved += EntityDesigner_OnItemRemoved;
            // For a database named "shop.db" and a diagram named "Main" the title becomes
            // "shopMain".
            Title = Path.GetFileNameWithoutExtension(provider.CurrentDatabaseName) + diaInfo.Name;
            // An empty path falls back to the title, so Save always has a name to offer.
            diaInfo.FilePath = diaInfo.FilePath == string.Empty ? Title : diaInfo.FilePath;

            // Saved bytes are reopened as they are; with none, the diagram is rebuilt from the
            // live database.
            if (diaInfo.DiagramAsStream.Length > 0)
            {
                this.designerControl1.Open(diaInfo.DiagramAsStream);
            }
            else if(diaInfo.DiagramAsStream.Length == 0)
            {
                this.AddEntities();
            }

            // Subscribed only after loading, so shapes added while opening or building do not mark
            // a fresh diagram dirty.
            this.designerControl1.OnDesignerChangedEvent += OnDesignerChangedEvent;
            
        }
        private void EntityDesigner_OnItemRemoved(object sender, BaseCollectionEventArgs<DbObject> e)
        {
            
        }

        private void EntityDesigner_OnItemAdded(object sender, BaseCollectionEventArgs<DbObject> e)
        {
            AddDbTable((DbTable)e.Item);
        }
        public void NewDiagram()
        {
            
        }

        /// <summary>
        /// The stream has to be a MemoryStream, because the cast throws for any other kind; the
        /// diagram just loaded counts as unchanged.
        /// </summary>
        public override void OpenFile(string filePath, Stream diaStream)
        {
            Title = Path.GetFileName(filePath);
            diaInfo = new DiagramData((MemoryStream)diaStream);
            this.designerControl1.Open(diaInfo.DiagramAsStream);
            IsDirty = false;
        }

        public void AddDbTable(DbTable td)
        {
            AddDbTable(td, null);
           
        }

        public void AddDbTable(DbTable td, DbTable parenttd)
        {
            this.designerControl1.AddDbTable(td, parenttd);

        }
        public void AddConnection(RelationData rel)
        {
            this.designerControl1.AddConnection(rel);
            
           
        }
        public void AddItems(DatabaseProvider provider, IMessageService ims)
        {
            base.provider = provider;
            this.ims = ims;
            AddEntities();
        }
        /// <summary>
        /// Builds the whole diagram in order: clear shapes, load each table's schema, load
        /// relations, link parents and children, add ranked tables with their descendants, add
        /// top-level collections, then draw connections.
        /// </summary>
        private void AddEntities()
        {



            Cursor.Current = Cursors.WaitCursor;
            this.designerControl1.ClearShapes();
            try
            {

                // Kept open for every load below and closed in the finally block, which also
                // clears the status text even after an error.
                base.provider.ForceOpenConnection();

                var tables = base.provider.CurrentDatabase[DbObjectType.Table];
                foreach (DbTable table in tables)
                {
                    this.lbInfo.Text =   "Load " +   table.Name + " info...";
                    try
                    {
                        // A table that fails to load is reported and skipped, so one bad table
                        // does not stop the rest.
                        table.LoadDbTable(false);
                    }
                    catch (Exception ex)
                    {
                        ims.ShowErrorDialog(ex);
                        continue;

                    }


                }


                this.lbInfo.Text = "Load Relations...";
                
                base.provider.LoadRelations(true);



                this.lbInfo.Text = "Add Entities...";
                foreach (DbTable item in tables)
                {
                    // Cleared first so a refresh does not pile duplicate links onto lists filled
                    // by an earlier run.
                    item.Parents.Clear();
                    item.Childs.Clear();
                }
                // order entities
                Dictionary<DbTable, int> tableChilds = new Dictionary<DbTable, int>(tables.Count);
                foreach (DbTable item in tables)
                {
                    // Every relation is scanned for every table; the child is found by name
                    // through the table collection's indexer.
                    foreach (RelationData rel in base.provider.CurrentDatabase[DbObjectType.Relation])
                    {
                        if (rel.ParentTable.Equals(item.Name))
                        {

                            var ct = (DbTable)base.provider.CurrentDatabase[DbObjectType.Table][rel.ChildTable];
                            ct.Parents.Add(item);
                            item.Childs.Add(ct);
                        }

                    }
                    tableChilds.Add(item, item.Childs.Count);

                }
                // calculate dbtable hierarchy info
                Dictionary<DbTable, int> tableChildsDouble = new Dictionary<DbTable, int>(tableChilds.Count);
                foreach (DbTable td in tableChilds.Keys)
                {
                    int masterCnt = 0;
                    // Root tables, which have children but no parents, get a bonus of 100. A root
                    // with 3 children scores 103 and a table with 5 children and one parent scores
                    // 5, so the root is placed first and its tree is laid out under it.
                    if (td.Parents.Count == 0 && td.Childs.Count > 0)
                    {
                        masterCnt = 100;
                    }
                    tableChildsDouble.Add(td, td.Childs.Count + masterCnt);
                }
                var sortedDic = from entry in tableChildsDouble orderby entry.Value descending select entry;

                foreach (var sd in sortedDic)
                {

                    var td = sd.Key;
                    // Tables whose names start with "$" are left out of the diagram.
                    if (!td.Name.StartsWith("$"))
                    {
                        this.designerControl1.AddDbTable(td);
                        AddItemsRecursivly(td, null);
                    }

                }
                this.lbInfo.Text = "Add Relations...";
                foreach (DbCollection coll in base.provider.CurrentDatabase[DbObjectType.Collection])
                {
                    // Only collections whose names contain no '.' are loaded and drawn.
                    if (coll.Name.IndexOf('.') == -1)
                    {
                        coll.LoadDbTable(false);
                        this.designerControl1.AddDbTable(coll);
                    }
                }
                // Connections are added last, once every table and collection shape they join
                // exists.
                foreach (RelationData rel in base.provider.CurrentDatabase[DbObjectType.Relation])
                {
                    // add relation points
                   
                    this.designerControl1.AddConnection(rel);
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);

            }
            finally
            {
                base.provider.ForceCloseConnection();
                lbInfo.Text = "";
            }
            Cursor.Current = Cursors.Default;

        }
       
        /// <summary>
        /// Places every child of td under td, and descends only when the designer accepted all of
        /// them. The first child it refuses stops placement of the remaining children and the whole
        /// descent below td.
        /// </summary>
        public void AddItemsRecursivly(DbTable td, DbTable parenttd)
        {
            bool flag = true;
            foreach (DbTable td2 in td.Childs)
            {
                // Adding to designer differ in childs always add to previous added paren
                // so we use a flag to indicate that should we continue to child search or not...
                flag = this.designerControl1.AddDbTable(td2, td);
                if (!flag)
                {
                    break;
                }

            }
            if (flag)
            {
                foreach (DbTable td2 in td.Childs)
                {
                
                    this.AddItemsRecursivly(td2,td);
                }
            }

        }

        public void ClearEntities()
        {

            // Emptying the canvas counts as a change that needs saving.
            this.designerControl1.ClearShapes();
            base.IsDirty = true;
        }
        public void RefreshEntities()
        {
            AddEntities();
        }

        #endregion Base Methods

        #region User Methods
        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (TableSetupForm frm = new TableSetupForm("New Table", this.ims, this.provider))
            {
                frm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Draws the new table and marks the diagram as changed.
        /// </summary>
        private void tableSetup_OnAddTable(DbTable tableData)
        {
            AddDbTable(tableData);
            base.IsDirty = true;
        }
        private void btnEdit_Click(object sender, EventArgs e)
        {
            DbTable tableData = this.designerControl1.GetSelectedItem as DbTable;
            // Nothing happens when the selection is not a table.
            if (tableData == null)
            {
                return;
            }
            
            using (TableSetupForm frm = new TableSetupForm("New Table", ims, this.provider))
            {
                frm.EditTable(tableData);
                frm.ShowDialog(this);
            }
            // Set whatever the dialog's result was.
            base.IsDirty = true ;


        }
        private void btnDrop_Click(object sender, EventArgs e)
        {
            
        }
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            AddEntities();
        }
        private void DeleteItem(DbTable tableData)
        {
            Cymevio.Common.Framework.Data.NMessageBoxResult dlgAnswer = this.ims.ShowQuestionDialog("Do you really want to delete selected tables?");
            if (dlgAnswer == Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
            {
                // The local object is dropped only after the table manager reports that the
                // database drop succeeded.
                if (_tableManager.DropDbObject(tableData))
                {
                    tableData.Drop();
                    
                }

            }
        }
        private void btnAddRel_Click(object sender, EventArgs e)
        {
            using (RelationSetupDialog rsd = new RelationSetupDialog(this.provider, this.ims, this._tableManager))
            {
                // Only on OK is the relation added to the provider's relation collection and then
                // drawn.
                if (rsd.ShowDialog(this) == DialogResult.OK)
                {
                    // add a relation to the database...
                    provider.CurrentDatabase[DbObjectType.Relation].Add(rsd.relData);
                    this.designerControl1.AddConnection(rsd.relData);
                }

            }
        }
        public override bool Save()
        {
            try
            {
                // A true result from the save handlers ends the save here, with no file written
                // and the dirty flag left as it is.
                if (RaiseOnSave())
                    return true;
                diaInfo.FilePath = diaInfo.FilePath == string.Empty ? Title : diaInfo.FilePath;
                diaInfo.DiagramAsStream = designerControl1.SaveToStream();
                // The service returns the path actually used, which becomes both the stored path
                // and the title.
                diaInfo.FilePath = _ifs.Save("Diagrams", diaInfo.FilePath, filter, ".erd", diaInfo.GetAsStream());
                Title = diaInfo.FilePath;
                base.IsDirty = false;
                return true;

            }
            catch (Exception ex)
            {
                // Any failure is shown and reported as false, so the caller can keep the unsaved
                // state.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.Save();
        }
        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = filter;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The whole file is read into a MemoryStream, which matches the cast in
                        // OpenFile; errors are shown instead of thrown.
                        using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(ofd.FileName)))
                        {
                            this.OpenFile(ofd.FileName, ms);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                  
                }
            }

        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog ofd = new SaveFileDialog())
            {
                // The designer renders the diagram to the chosen file name; errors are shown in a
                // message box.
                ofd.Filter = @"Files (*.png)|*.png|All Files (*.*)|*.*"; ;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        this.designerControl1.ExportToImage(ofd.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                   
                }
            }

        }
        #endregion User Methods
        #endregion Methods Implementation

        private void sliderItem1_ValueChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components before the base control cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar docked to the top and the ElementHost that fills the rest with the
        /// designer as its child. bar1 is added after elementHost1, so the toolbar takes its strip
        /// before the fill control takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.bar1 = new Bar();
            this.btnOpen = new ButtonItem();
            this.btnSave = new ButtonItem();
            this.btnExport = new ButtonItem();
            this.btnRefresh = new ButtonItem();
            this.lbInfo = new LabelItem();
            this.sliderItem1 = new SliderItem();
            this.circularProgressItem1 = new CircularProgressItem();
            this.lbItems = new LabelItem();
            this.elementHost1 = new ElementHost();
            this.designerControl1 = new DesignerControl();
            ((ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.Dock = DockStyle.Top;
            this.bar1.Font = new Font("Tahoma", 8.25F);
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new BaseItem[] {
            this.btnOpen,
            this.btnSave,
            this.btnExport,
            this.btnRefresh,
            this.lbInfo,
            this.sliderItem1,
            this.circularProgressItem1,
            this.lbItems});
            this.bar1.Location = new Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new Size(875, 27);
            this.bar1.Stretch = true;
            this.bar1.Style = eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btnOpen
            // 
            this.btnOpen.Image = Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.BeginGroup = true;
            this.btnSave.Image = Images.save;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.BeginGroup = true;
            this.btnExport.Image = Images.image;
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.Image = Images.refresh_16x16;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Tooltip = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.BorderType = eBorderType.SingleLine;
            this.lbInfo.ItemAlignment = eItemAlignment.Far;
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.TextAlignment = StringAlignment.Far;
            this.lbInfo.Width = 200;
            // 
            // sliderItem1
            // 
            this.sliderItem1.BeginGroup = true;
            this.sliderItem1.ItemAlignment = eItemAlignment.Far;
            this.sliderItem1.Minimum = 1;
            this.sliderItem1.Name = "sliderItem1";
            this.sliderItem1.Text = "Zoom";
            this.sliderItem1.Value = 50;
            this.sliderItem1.Visible = false;
            this.sliderItem1.Width = 120;
            this.sliderItem1.ValueChanged += new EventHandler(this.sliderItem1_ValueChanged);
            // 
            // circularProgressItem1
            // 
            this.circularProgressItem1.BeginGroup = true;
            this.circularProgressItem1.ItemAlignment = eItemAlignment.Far;
            this.circularProgressItem1.Name = "circularProgressItem1";
            // 
            // lbItems
            // 
            this.lbItems.BeginGroup = true;
            this.lbItems.ItemAlignment = eItemAlignment.Far;
            this.lbItems.Name = "lbItems";
            this.lbItems.Text = "Item(s)";
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new Point(0, 27);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(875, 496);
            this.elementHost1.TabIndex = 2;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.designerControl1;
            // 
            // EntityDesigner
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.bar1);
            this.Name = "EntityDesigner";
            this.Size = new Size(875, 523);
            ((ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
