/*
 * Shows database rows or documents as an expandable tree with a text or web preview pane, paging
 * controls and copy and export commands. Data enters through one of the InitControl overloads, the
 * PopulateData overloads or a query result, and every load goes through the private PopulateData,
 * which hands the tree to dataViewHelper and updates the item count and the Next/Last buttons.
 * Paging reads and writes the shared Start and Count members and the tbStart/tbEnd labels, so a
 * page change, a table change and a refresh all reload from the current Start. The selected node
 * feeds the preview pane, the clipboard commands and the edit and delete helpers in
 * MongoDataViewHelper.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Logic;
using Cymevio.Database.Shared.Mongo;
using Cymevio.Database.Shared.Win.DataEdit;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cymevio.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Logic;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Common.Office;
using Cymevio.Common.Utility;
using System.IO;
using Cymevio.Database.Logic.Win.Visualizer;
using Cymevio.Database.Shared.Report.Data;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Common.Shared.Win;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Logic.Win.Controls;

namespace Cymevio.Database.Shared.Win.DataView
{      
    public partial class TreeAdvancedDataView : BaseTreeDataView
    {        
        /// <summary>
        /// Last query run through SelectData(MongoDBQueryDefinition, JsonQueryData); btnFind passes
        /// it back into MongoQueryDialog so the dialog reopens with it. It is stored only after the
        /// query has run and the tree has been filled.
        /// </summary>
        private JsonQueryData QueryData;
        private MongoDBQueryDefinition queryDef;
        /// <summary>
        /// Re-entrancy flag for RefreshView: while a reload is running, a second refresh returns at
        /// once instead of starting another load.
        /// </summary>
        private bool refreshData = false;
        /// <summary>
        /// Cell that the Copy command copies; set by a node click (the cell in the "Value" column)
        /// and by any cell selection.
        /// </summary>
        private Cell selectedCell;
        /// <summary>
        /// View type that cboxViewAs_Click compares against so that picking the current type again
        /// does nothing.
        /// </summary>
        private DataViewType _viewType = DataViewType.Tree;
        
        public TreeAdvancedDataView()
        {
            InitializeComponent();
            // The tree is registered both as the default viewer and as the base class tree, so
            // base class helpers such as CopyAll and SearchData work on this same control.
            this.DefaultViewerCtrl = this.treeView;
            this.treeView.AlternateRowColor = Color.WhiteSmoke;
            base.treeView = this.treeView;

            // Adds one combo entry per DataViewType value, in Enum.GetValues order, with the enum
            // value kept in Tag so cboxViewAs_Click can cast it back.
            foreach (DataViewType dtype in Enum.GetValues(typeof(DataViewType)))
            {
                cboxViewAs.Items.Add(new DevComponents.Editors.ComboItem(dtype.ToString()) { Tag = dtype });
            }
            // Selects the second entry in that order; this only sets the combo and does not change
            // _viewType.
            this.cboxViewAs.SelectedIndex = 1;
        }

        private void treeView_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            // Passes the clicked node's Tag to the visualizer dialog, which acts only when that
            // dialog is already open, then remembers the "Value" cell for Copy before updating the
            // preview.
            Cymevio.Database.Logic.Win.Visualizer.DataVisualizerDialog.VisualizeIfOpen(e.Node.Tag); 
            this.selectedCell = e.Node.Cells.GetByColumnName("Value");
            this.NodeSelected(e.Node);
        }      
         
        /// <summary>
        /// Shows a node in whichever dock tab is active: tab 0 is the text visualizer and tab 1 the
        /// web visualizer. A BsonDocument tag is turned into JSON text first; any other tag is
        /// passed unchanged. A null node clears only the text visualizer. Errors are shown in a
        /// dialog rather than thrown.
        /// </summary>
        private void VisualizeNode(Node node) 
        {
            try
            {
                if (node != null) 
                {
                    BsonDocument  doc = node.Tag as BsonDocument;
                    if (doc == null)
                    {
                        if (bar2.SelectedDockTab == 0)
                        {
                            this.textVisualizer.VisualizeData(node.Tag, base.ims);
                        }
                        else if (bar2.SelectedDockTab == 1)
                        {
                            this.webVisualizer1.VisualizeData(node.Tag, ims);
                        }
                    }
                    else
                    {
                        String doctext = doc.ToJson();
                        if (bar2.SelectedDockTab == 0)
                        {
                            this.textVisualizer.VisualizeData(doctext, ims);
                        }
                        else if (bar2.SelectedDockTab == 1)
                        {
                            this.webVisualizer1.VisualizeData(doctext, ims);
                        }
                    }                   
                }
                else 
                {
                    this.textVisualizer.ClearVisulizer();
                }               
            }
            catch (System.Exception Ex)
            {
                ims.ShowErrorDialog(Ex);
            }
        }      
      
        private void btnRefresh_Click_1(object sender, EventArgs e)
        {
            this.RefreshView();
        }

        /// <summary>
        /// Reloads the current page (Start and Count) through PageData. The refreshData flag blocks
        /// overlapping refreshes, for example an auto-refresh tick arriving while a reload is still
        /// running; it is reset in finally so a failed load does not block later refreshes.
        /// </summary>
        public override void RefreshView()
        {
            if (refreshData == true) { return; }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                refreshData = true;
                this.PageData(this.Start, this.Count);
            }
            catch (System.Exception Ex)
            {
                ims.ShowErrorDialog(Ex);
            }
            finally
            {
                refreshData = false;
                Cursor.Current = Cursors.Default;
            }
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.treeView.CollapseAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.treeView.ExpandAll();
        }

        /// <summary>
        /// Collapses only the selected node; with nothing selected it does nothing.
        /// </summary>
        private void collapseSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node= this.treeView.SelectedNode;
            if (node == null) { return; }
            node.Collapse();           
        }

        private void expandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node = this.treeView.SelectedNode;
            if (node == null) { return; }
            node.Expand();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy(this.selectedCell);
        }

        private void copyAllToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            CopyAll(this.treeView);
        }

        private void btnExport_Click_1(object sender, EventArgs e)
        {
            this.Export();
        }

        /// <summary>
        /// Returns when nothing is selected; otherwise MongoDataViewHelper deletes the documents of
        /// the selected nodes through the current provider and collection name.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeView.SelectedNodes.Count == 0) { return; }
            MongoDataViewHelper.DeleteDocuments(this.treeView, this.ims, this.provider, this.ObjectName); 
        }

        private void btnCopyImage_Click(object sender, EventArgs e)
        {
            this.CopyAsImage();
        }

        private void btnCopyAsJson_Click(object sender, EventArgs e)
        {
            CopyAsJson();
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            this.FilterData();
        }
           
        private void textBoxItem1_TextChanged(object sender, EventArgs e)
        {

        }

        private void treeView_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            this.NodeSelected(e.Node);
        }

        /// <summary>
        /// Only dock tabs 0 and 1 have a preview, so selection on any other tab leaves the
        /// visualizers alone.
        /// </summary>
        private void NodeSelected(Node node)
        {
            if (bar2.SelectedDockTab == 0 || bar2.SelectedDockTab == 1) 
            {
                VisualizeNode(node);
            }
        }

        private void collapseParentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Climbs from the selected node to its top-level document node and collapses that
            // node's whole subtree; returns when no such node is found.
            Node tn = MongoDataViewHelper.GetTopDocumentNode(this.treeView.SelectedNode);
            if (tn == null) { return; }
            tn.CollapseAll();
        }          

        private void btnAddMongoDBDoc_Click(object sender, EventArgs e)
        {
            // Opens the advanced editor with null top and parent documents, so it starts without
            // an existing document.
            using (var dlg = new MongoAdvancedEditor())
            {
                dlg.Init(this.DbProvider, this.ifsp, null, null, ObjectName);
                dlg.ShowDialog(this);
            }
        }      

        private void btnEditMongoDBDocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node = this.treeView.SelectedNode;
            // The editor needs both the document that holds the node and the top-level document;
            // it is not opened when the node has no parent document.
            BsonDocument parentDoc = MongoDataViewHelper.GetParentDocument(node);
            BsonDocument topDoc = MongoDataViewHelper.GetTopDocument(node);
            if (parentDoc == null) { return; }

            using (var dlg = new MongoAdvancedEditor())
            {
                dlg.Init(this.provider, this.ifsp, topDoc, parentDoc, ObjectName);
                dlg.ShowDialog(this);
            }
        }

        private void EditNode()
        {
            Node node = this.treeView.SelectedNode;
            if (node == null) { return; }
            BsonDocument parentDoc = MongoDataViewHelper.GetParentDocument(node);
            BsonDocument topDoc = MongoDataViewHelper.GetTopDocument(node);
            if (parentDoc == null) { return; }       
        }

        private void cboxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo holds plain table names, so the selected item is cast to string.
            string tableName = (string)this.cboxTables.SelectedItem;
            this.ChangeTable(tableName); 
        }

        /// <summary>
        /// Switches the view to another table or collection and reloads from the first page. The
        /// name is compared case-insensitively, so selecting the current object again skips the
        /// reload. The object is looked up first among tables, then among collections. The tree is
        /// cleared before PageData so that old nodes do not stay visible.
        /// </summary>
        public void ChangeTable(string tableName)
        {
            if (tableName.Equals(ObjectName, StringComparison.OrdinalIgnoreCase)) { return; }
            this.ObjectName = tableName;
            this.DbObj = this.DbProvider.CurrentDatabase[DbObjectType.Table][ObjectName];
            if (this.DbObj == null) { this.DbObj = this.DbProvider.CurrentDatabase[DbObjectType.Collection][ObjectName]; }
            this.Start = 1;
            this.treeView.Nodes.Clear();
            this.PageData(this.Start, this.Count);
        }

        private void bar2_TabIndexChanged(object sender, System.EventArgs e)
        {
          
        }

        /// <summary>
        /// Runs when the user switches dock tabs: tab 0 calls EditNode and tab 1 renders the
        /// selected node in the web visualizer, which otherwise shows only what was rendered when
        /// it was last active.
        /// </summary>
        private void dotNetBarManager_DockTabChange(object sender, DevComponents.DotNetBar.DockTabChangeEventArgs e)
        {
            if (bar2.SelectedDockTab == 0)
            {
                this.EditNode();
            }
            else if (bar2.SelectedDockTab == 1)
            {
                this.VisualizeNode(this.treeView.SelectedNode);
            }
        }
       
        private void treeView_CellSelected(object sender, AdvTreeCellEventArgs e)
        {
            this.selectedCell = e.Cell;         
        }

        private void treeView_Click(object sender, EventArgs e)
        {
            object tag = this.treeView.SelectedValue;
        }
      
        /// <summary>
        /// Collects one string per selected node: BsonDocument tags as JSON, any other non-null tag
        /// through ToString. Nodes with a null Tag are skipped, so the list can be shorter than the
        /// selection.
        /// </summary>
        private List<string> GetSelectedNodeAsJson()
        {
            List<string> docs = new List<string>();
            foreach (Node node in this.treeView.SelectedNodes)
            {              
                BsonDocument document = node.Tag as BsonDocument;
                if (document != null)
                {
                    string doc = document.ToJson();                  
                    docs.Add(doc);
                }
                else if (node.Tag != null)
                { 
                      string nodetext = node.Tag.ToString();
                      docs.Add(nodetext);
                }
            }
            return docs;
        }

        /// <summary>
        /// Wraps each selected node's text in a shell command for the current collection and copies
        /// them all, one per line. For example, with ObjectName "users", cmdType "insert" and one
        /// node holding { "a" : 1 }, the clipboard gets db.users.insert({ "a" : 1 });. An unknown
        /// cmdType adds an empty string per node, and when the result is empty the clipboard is
        /// left as it was.
        /// </summary>
        public void CopyAsJSONCommand(string cmdType)
        {
            List<string> docs = GetSelectedNodeAsJson();
            StringBuilder sb = new StringBuilder();
            foreach (string doc in docs)
            {
                string cmd = string.Empty;
                if (cmdType == "find")
                {
                    cmd = string.Format("db.{0}.find({1});\n", this.ObjectName, doc);
                }
                else if (cmdType == "insert")
                {
                    cmd = string.Format("db.{0}.insert({1});\n", this.ObjectName, doc);
                }
                else if (cmdType == "update")
                {
                    cmd = string.Format("db.{0}.update({1});\n", this.ObjectName, doc);
                }
                else if (cmdType == "remove")
                {
                    cmd = string.Format("db.{0}.remove({1});\n", this.ObjectName, doc);
                }
                sb.Append(cmd);
            }           
            string tperq = sb.ToString();
            if (!string.IsNullOrEmpty(tperq))
            {
                Clipboard.SetText(tperq);
            }
        }

        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyAsJSONCommand("find");            
        }

        private void insertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyAsJSONCommand("insert");
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyAsJSONCommand("update");
        }

        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CopyAsJSONCommand("remove");
        }

        private void buttonItem7_Click(object sender, EventArgs e)
        {
            this.ToExcel();
        }

        /// <summary>
        /// Converts the items of the current data tree to a DataTable named after the object,
        /// writes it to a new .xlsx file in the temp folder and opens that file with the shell.
        /// When Excel is not installed, the thrown exception is caught below and shown as an error
        /// dialog, like any other failure.
        /// </summary>
        public void ToExcel()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (AbstractDataGridViewExporter.IsExcelInstalled == false)
                {
                    throw new Exception("Could not export data. Microsft Excel is not installed!");
                }
                if (AbstractDataGridViewExporter.IsExcelInstalled == true)
                {
                    // Items is cast to List<object>; the converter is chosen from the provider and
                    // the tree's item type.
                    DataTable dt = ObjecToDataSetConverterFactory.CreateConverter(this.DbProvider, this.dataTree.ItemType).ConvertToDataTable((List<object>)this.dataTree.Items, ObjectName);
                    dt.TableName = this.ObjectName;
                    string file = Path.GetTempFileName() + ".xlsx";
                    DataSetToExcel.CreateWorkbook(dt, file);
                    System.Diagnostics.Process.Start(file);
                }
            }
            catch (System.Exception Ex)
            {
                this.ims.ShowErrorDialog(Ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btnReport_Click(object sender, EventArgs e)
        {          
            try
            {
                // Builds the report source the same way ToExcel does, from the current data tree's
                // items.
                DataTable dt = ObjecToDataSetConverterFactory.CreateConverter(this.DbProvider, this.dataTree.ItemType).ConvertToDataTable((List<object>)this.dataTree.Items, ObjectName);
                this.ReportData(dt);
            }
            catch (System.Exception Ex)
            {
                ims.ShowErrorDialog(Ex);
            }               
            Cursor.Current = Cursors.Default;
        }
   
        private void treeView_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
        {
            Node n = e.Node;
            // Before a node opens, the helper builds its child nodes from the node's Tag, so
            // children are created when a node is expanded.
            dataViewHelper.Visualize(this.treeView, n, n.Tag, true);          
        }

        /// <summary>
        /// Copies a LINQ query template for the current object. For a Mongo provider the {0}
        /// placeholders in the template become the collection name. For other providers the
        /// template is replaced by one already formatted with ObjectName, and the second
        /// string.Format leaves it unchanged because it has no placeholders left. Returns when
        /// nothing is selected.
        /// </summary>
        private void simpleLINQQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView.SelectedNodes.Count == 0) { return; }
            StringBuilder sb = new StringBuilder();
            string tperq =
            @"
            var mycoll = this.db.GetCollection<{0}>(""{0}""); 
            var result = from query in mycoll.AsQueryable<{0}>()
            select query;
            ";
            if (this.provider.ProviderType != ProviderType.MongoProvider) 
            {
                tperq= string.Format(
                @"
                var items =
                from p in mydoc[""{0}""]
                select(string)p[""title""];", 
                ObjectName);
            }
            string cmd = string.Format(tperq, this.ObjectName);
            sb.Append(cmd);
            string str = sb.ToString();
            if (!string.IsNullOrEmpty(str))
            {
                Clipboard.SetText(str);
            }
        }

        /// <summary>
        /// Builds a class named after the object from the first selected node, which must hold a
        /// BsonDocument. Each element becomes an auto-property whose type is the element's BsonType
        /// enum name; for example an Int32 element "age" gives public Int32 age { get; set; }.
        /// </summary>
        private void entityClassToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeView.SelectedNodes.Count == 0) { return; }
            BsonDocument bdoc = this.treeView.SelectedNodes[0].Tag as BsonDocument;
            if (bdoc == null)
            {
                ims.ShowErrorDialog("Selected node must be Document node");
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("using System;\r\nusing System.Text;\r\nusing System.Linq;\r\nusing System.Collections.Generic;\r\nusing System.Data;       \r\nusing MongoDB.Bson;\r\nusing MongoDB.Driver;\\n");
            sb.Append("public class " + this.ObjectName + " {\n");

            foreach (var element in bdoc.Elements)
            {
                string name = element.Name; 
                string ptype = element.Value.BsonType.ToString();
                string p = "\npublic " + ptype + " " + element.Name + " { get; set; }\n";
                sb.Append(p);

            }
            sb.Append(" }");
            string str = sb.ToString();
            if (!string.IsNullOrEmpty(str))
            {
                Clipboard.SetText(str);
            }
        }

        /// <summary>
        /// Builds a find command from the selected nodes, each giving a 'name':'value' pair taken
        /// from the node text and its second cell. The last character of the built text is removed
        /// before the closing braces are added.
        /// </summary>
        private void copyNodesAsJSONQuery_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("db." + this.ObjectName + ".find({");

            foreach (Node node in this.treeView.SelectedNodes)
            {               
                sb.Append(  string.Format("'{0}':'{1}', ", node.Text, node.Cells[1].Text));
            }
            string str = sb.Remove(sb.Length - 1, 1).ToString();
            str += "})";
            if (!string.IsNullOrEmpty(str))
            {
                Clipboard.SetText(str);
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {          
            // Passes this view into the dialog together with the last query, so the dialog can run
            // a query back into SelectData.
            using (var dlg = new MongoQueryDialog(this, this.queryDef, this.QueryData, ObjectName))
            {
                dlg.ShowDialog(this);           
            }
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            SearchData(this.tbSearch.Text);
        }

        private void editDocumentWithTextEditor_Click(object sender, EventArgs e)
        {
            MongoDataViewHelper.EditWithTextEditor(this.treeView.SelectedNode, this, DbProvider, ifsp, ims, ObjectName);                         
        }

        private void addWithTextEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The text starts empty, so the editor is always seeded with a four-field sample
            // document serialized through BsonDocument.ToString.
            string tdoc = "";
            if (tdoc==string.Empty) 
            {
                BsonDocument  doc = new BsonDocument();        
                doc.Add("FirstName","Joe");   
                doc.Add("LastName", "Doe");
                doc.Add("Tel", "...");
                doc.Add("City","New York");
                tdoc = doc.ToString();     
            }
            
            using (var dlg = new MongoTextEditor())
            {
                // The false argument is passed to the text editor's Init along with the provider,
                // services, seed text and collection name.
                dlg.Init(this.DbProvider, this.ifsp, tdoc, ObjectName, false);
                dlg.ShowDialog();
            }
        }

        private void editWithAdvancedEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {          
            MongoDataViewHelper.EditWithAdvancedEditor(this.treeView.SelectedNode, this, this.provider, this.ifsp, this.ims, ObjectName);            
        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            Node n = this.treeView.SelectedNode;

            // Enter and Space toggle the selected node between expanded and collapsed; other keys
            // are left to the tree.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
            {
                if (n != null)
                {
                    if (n.Expanded == true)
                    {
                        n.Collapse();
                    }
                    else
                    {
                        n.Expand();
                    }
                }
            }           
        }

        /// <summary>
        /// The timer and the interval box follow the checkbox, so the interval can only be edited
        /// while auto-refresh is on.
        /// </summary>
        private void cbAutoRefresh_Click(object sender, EventArgs e)
        {
            this.EnableTimer(this.cbAutoRefresh.Checked);
            this.tbInterval.Enabled = this.cbAutoRefresh.Checked;
        }

        /// <summary>
        /// Turns the interval box into a timer period in milliseconds: "5" becomes 5000. An empty
        /// box is set to "3", and text that int.Parse rejects, such as "abc", is also reset to "3".
        /// Writing that text raises TextChanged again, and the second pass sets a 3000 ms interval.
        /// </summary>
        private void tbInterval_TextChanged(object sender, EventArgs e)
        {
            if (this.tbInterval.Text == string.Empty)
            {
                this.tbInterval.Text = "3";
                return;
            } 
            try
            {
                int interval = int.Parse(this.tbInterval.Text) * 1000;
                this.TimerInterval(interval);
            }
            catch (Exception ex)
            {
                this.tbInterval.Text = "3";
            }               
        }

        private void treeView_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            object tObject = e.Node.Tag; 
            this.CellContentDoubleClick(tObject);
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            GuiHelper.ShowFullScreen(this.docItem, this, true);                    
        }

        /// <summary>
        /// Sets the view up for a database connection. hint1 is used both to pick the visualizer
        /// helper and as the collection to load, and the first page is read from it at the end, so
        /// it must be a DbCollection. The edit menu items follow the provider's SupportDataEdit,
        /// and providers other than MongoDB also hide the Mongo-only commands and the Find button.
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp,  ProjectItem pitem, object hint1)
        {
            base.InitBaseControl(parent, cd, dockItem, ifsp, pitem, hint1);

            this.addDocumentToolStripMenuItem.Enabled = cd.DbProvider.SupportDataEdit;
            this.editDocumentWithTextEditor.Enabled = cd.DbProvider.SupportDataEdit;
            this.treeView.AlternateRowColor = Color.WhiteSmoke;
            this.provider = cd.DbProvider;
            this.mongoProvider = this.provider as MongoProvider;
            this.dataViewHelper = DataViewHelperFactory.CreateObjectVisualizer(this.DbProvider, hint1);
            base.treeView = this.treeView;
            this.DbObj = hint1 as DbCollection;
            DbColl = hint1 as DbCollection;
            // Without paging support the Back and Next buttons and the range labels are disabled
            // for the lifetime of the view.
            if (!this.supportsPaging) 
            {
                this.btnBack.Enabled = this.supportsPaging;
                this.btnNext.Enabled = this.supportsPaging;
                this.tbEnd.Enabled = this.supportsPaging;
                this.tbStart.Enabled = this.supportsPaging;
            }

            if (this.DbProvider.ProviderType != ProviderType.MongoProvider) 
            {
                this.addDocumentToolStripMenuItem.Visible = false;
                this.deleteToolStripMenuItem.Visible = false;
                this.entityClassToolStripMenuItem.Visible = false;              
                this.editWithAdvancedEditorToolStripMenuItem.Visible = false;
                this.btnFind.Visible = false;
                this.editDocumentWithTextEditor.Visible = false;
            }

            // Fills the table picker with every object of every data schema type the provider
            // reports.
            if (this.DbProvider != null)
            {
                foreach (DbObjectType t in this.DbProvider.GetDataSchemaObjects())
                {
                    foreach (DbObject dbo in this.DbProvider.CurrentDatabase[t])
                    {
                        this.cboxTables.Items.Add(dbo.Name);
                    }
                }
            }

            // Loads the first page from the collection; PopulateData marks it editable and the
            // labels show the range the provider actually returned.
            DataDocument data = this.DbColl.SelectData(this.Start, this.Count);
            this.PopulateData(data.DataTree, this.DbColl.Name, true, data.Start, data.Count);
            this.tbStart.Text = data.Start.ToString();
            this.tbEnd.Text = data.End.ToString();
        }

        /// <summary>
        /// Sets the view up to show data that is passed in later, without a connection of its own:
        /// the paging controls, table picker and auto-refresh controls are hidden, and a
        /// MongoDataViewHelper renders the tree.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider ifsp, IApplicationService appSvc, IMainService mainSvc, IMessageService ims, IFileSystem ifs)
        {
            this.dataViewHelper = new MongoDataViewHelper(); 
            this.btnBack.Visible = false;
            this.btnNext.Visible = false;
            this.btnFirst.Visible = false;
            this.btnLast.Visible = false;
            this.tbStart.Visible = false;
            this.tbEnd.Visible = false;
            this.cboxTables.Visible = false;       
            this.cbAutoRefresh.Visible = false;
            this.tbInterval.Visible=false;
     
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
        /// Resolves the application and message services from the service provider and passes them
        /// on with the given main service and file system.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainSvc, IFileSystem ifs)
        {
            IApplicationService iapp = ifsp.GetService<IApplicationService>();  
            IMessageService ims = ifsp.GetService<IMessageService>();  
            this.InitControl(ifsp, iapp, mainSvc, ims, ifs);
        }
        
        /// <summary>
        /// The Dispose override in the designer partial calls this first; it drops the data tree
        /// and empties the tree's nodes before the base class releases its own resources.
        /// </summary>
        public override void DisposeResources()
        {
            if (this.dataTree != null) 
            {
                this.dataTree = null; 
            }
            if (this.treeView != null) 
            {
                this.treeView.Nodes.Clear();
            }
            base.DisposeResources();
        }

        public void PopulateData(ConnectionData cd, DataTree data, string tableName)
        {
            // Populates with start 0, so PopulateData leaves First and Back enabled because start
            // is not 1.
            PopulateData(data, tableName, true, 0, this.Count);
        }

        /// <summary>
        /// Sets ObjectName before anything else: setting cboxTables.SelectedIndex below raises
        /// SelectedIndexChanged, and ChangeTable returns early because the name already equals
        /// ObjectName, so no extra reload happens. First and Back are disabled only when start is
        /// exactly 1. If several combo entries match the name, the last one stays selected.
        /// </summary>
        public void PopulateData(DataTree dataTree, string tableName, bool dataEdit, int start, int end)
        {
            this.ObjectName = tableName;
            this.Start = start;

            if (start == 1) 
            {              
                this.btnFirst.Enabled = false;              
                this.btnBack.Enabled = false;              
            }
            else 
            {
                this.btnFirst.Enabled = true;             
                this.btnBack.Enabled =true;                            
            }

            this.PopulateData(dataTree, dataEdit, start, this.Count);
            int i = 0;
            foreach(string name in cboxTables.Items)
            {            
                if (tableName.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    cboxTables.SelectedIndex = i;
                }
                i++;
            }
        }

        /// <summary>
        /// Shows a tree passed in from outside, starting at row 1, keeping it as the copy that
        /// cboxViewAs_Click converts, and reapplying the current view type with no table.
        /// </summary>
        public override void PopulateData(DataTree data)
        {
            this.dataTreeCopy = data;
            ObjectName = data.TableName;
            this.Title = data.TableName + "\\" + "Data";
            dataViewHelper.Visualize(this.treeView, data, 1, false);
            this.lbItems.Text = "Items:" + dataViewHelper.Count.ToString();
            ViewDataAs(_viewType, null);
        }        

        /// <summary>
        /// Shared path for every load: it stores the tree, hands it to the helper, updates the item
        /// count and title, and sets Next/Last from the row count. With Count 50, a page of 30 rows
        /// disables Next and Last; a page of exactly 50 leaves them enabled. The cursor is reset in
        /// finally even when the helper throws.
        /// </summary>
        private void PopulateData(DataTree data, bool dataEdit, int start, int pagingCount)
        {
            try
            {                
                Cursor.Current = Cursors.WaitCursor;
                this.canEditData = dataEdit;
                this.dataTree = data;
                this.dataTreeCopy = data;
                dataViewHelper.Visualize(this.treeView, this.dataTree, start, false);
                this.lbItems.Text = "Items:" + dataViewHelper.Count.ToString();
                this.Title = data.TableName + "\\" + "Data";
                if (dataViewHelper.Count < this.Count)  
                {
                    this.btnNext.Enabled = false;
                    this.btnLast.Enabled = false;                  
                }
                else
                {                   
                    this.btnNext.Enabled = true;                    
                    this.btnLast.Enabled = true;                  
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Back and First move away from the end, so Next and Last are enabled again; Last disables
        /// them because there is nothing after the last page.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            Back(); 
            this.btnLast.Enabled = true;          
            this.btnNext.Enabled = true;        
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();          
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            First();      
            this.btnLast.Enabled = true;
            this.btnNext.Enabled = true;
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            Last();
            this.btnLast.Enabled = false;          
            this.btnNext.Enabled = false;                    
        }
           
        /// <summary>
        /// Refreshes the range labels and the First/Back buttons from Start, raising a Start below
        /// 1 to 1, and then clears the tree and reloads the page. When paging is unsupported the
        /// buttons are disabled first, and the final check sets them again from Start.
        /// </summary>
        public override void PageData()
        {
            Cursor.Current = Cursors.WaitCursor;
            tbStart.Text = this.Start.ToString();
            tbEnd.Text = this.Count.ToString();

            if (Start <= 1)
            {               
                btnBack.Enabled = false;
                btnFirst.Enabled = false;

                this.Start = 1;
                tbStart.Text = this.Start.ToString();
                tbEnd.Text = this.Count.ToString();
            }
            else
            {               
                btnBack.Enabled = true;   
                btnFirst.Enabled = true;            
            }

            if (!this.supportsPaging) 
            {
                this.btnBack.Enabled = false;
                this.btnFirst.Enabled = false;
            }
            
            if (Start > 1)
            {               
                btnBack.Enabled = true;
                btnFirst.Enabled = true;    
            }

            this.treeView.Nodes.Clear();
            PageData(this.Start, this.Count);
           
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reloads using the Start and Count members. Start is raised to 1 when it is lower, the
        /// data is read in tree style through the provider, and the labels show the start and end
        /// the provider returned.
        /// </summary>
        private void PageData(long start, int count)
        {
            if (this.Start <= 1)
            {
                this.Start = 1;
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {               
                 DataDocument data = DbProvider.LoadData(null, DataViewStyle.Tree, this.SchemaName, this.ObjectName, string.Empty, this.Start, this.Count);
                 PopulateData(data.DataTree, this.canEditData, this.Start, this.Count);                            
                 tbStart.Text = data.Start.ToString();
                 tbEnd.Text = data.End.ToString(); 
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }                      
        }
      
        /// <summary>
        /// Runs a JSON query against the Mongo provider and shows the result in place of the
        /// current page. The query is stored only after the tree is filled, so a failed query keeps
        /// the previous one for the Find dialog and shows only the exception message.
        /// </summary>
        public void SelectData(MongoDBQueryDefinition QueryDef, JsonQueryData qdata)
        {
            try
            {
                this.treeView.Nodes.Clear();
                DataTree dTree = this.mongoProvider.ExecuteQueryAsDataTree(qdata);
                this.PopulateData(dTree, this.canEditData, this.Start, this.Count);
                this.QueryData = qdata;
                this.queryDef = QueryDef;
            }
            catch (Exception Ex)
            {
                ims.ShowErrorDialog(Ex.Message);
            }
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            this.SelectData();  
        }

        /// <summary>
        /// Asks for a row to jump to, starting from the last jump target; on OK both Start and
        /// IndexToGo take the chosen row and that page is loaded.
        /// </summary>
        public void SelectData()
        {
            using (var dlg = new DataSelectForm(this.IndexToGo, this.provider))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.Start = dlg.Start;
                    this.IndexToGo = this.Start;
                    PageData((long)this.Start, this.Count);
                }
            }
        }

        private void imageVisualizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try 
            {
                using (ImageVisualizerDialog dlg = new ImageVisualizerDialog(ims))
                {
                    dlg.ShowDialog();
                }
            }
            catch (System.Exception Ex) 
            {
                ims.ShowErrorDialog("Could not visualize the image. Reason:" + Ex.Message);
            }
        }

        private void textVisualizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try 
            {
                using (TextVisualizerDialog dlg = new TextVisualizerDialog(ims))
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception Ex) 
            {
                ims.ShowErrorDialog(Ex);
            }
        }

        /// <summary>
        /// Reads the range from the two labels and reloads only when the end is greater than the
        /// start, for example "1" and "50". Text that int.Parse rejects is reported in an error
        /// dialog.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                int start = int.Parse(tbStart.Text);
                if (int.Parse(tbEnd.Text) > start)
                {
                    this.PageData(start, this.Count);
                }
            }
            catch (Exception Ex)
            {
                ims.ShowErrorDialog(Ex);
            }
        }

        private void cboxViewAs_Click(object sender, EventArgs e)
        {
            // The combo entry's Tag holds the DataViewType added in the constructor.
            DataViewType viewType = (DataViewType)((DevComponents.Editors.ComboItem)(this.cboxViewAs.SelectedItem)).Tag;
            if (this._viewType == viewType)
                return;

            // Prefers the tree last shown through PopulateData and falls back to the loaded tree;
            // only the first table of the converted DataSet is shown.
            DataSet dataset = this.dataTreeCopy != null ? this.dataTreeCopy.ToDataSet() : this.dataTree.ToDataSet();
            ViewDataAs(viewType, dataset.Tables[0]);
            // The new type is recorded only after ViewDataAs returns, so if it throws the same
            // type can be chosen again.
            _viewType = viewType;
        }      
    }
}
