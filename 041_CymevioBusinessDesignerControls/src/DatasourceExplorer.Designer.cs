namespace Cymevio.Business.Designer.Controls
{
    using System.Windows.Forms;
    using System.Drawing;
    using System.Data;
    using DevComponents.AdvTree;
    using Cymevio.Dashboard.Core.Data;
    using Cymevio.Common.Object;
    using DevComponents.DotNetBar;
    

    public class DatasourceExplorer : UserControl
    {
        public DatasourceExplorer()
        {
            this.InitializeComponent();
            this.mainTree.Nodes.Clear();

        }

        public void Init(NDataContainer dataconn, Node paretNode)
        {

            Node connNode = AddNode("Connections", null);
            connNode.ContextMenu = cmsConn;
            
            foreach (ConnectionInfo conn in dataconn.Connections)
            {
                Node n = InitRec(conn, connNode);
                n.ContextMenu = cmsConn;
            }
        }

        public Node InitRec(PersistentObject parentdata, Node paretNode)
        {

            Node currentNode = AddNode(parentdata, paretNode);
            BaseContainer basecontainer = parentdata as BaseContainer;

            if (basecontainer == null)
            {
                return currentNode;
            }

            foreach (BaseContainer bd in basecontainer.Items)
            {
                Node n = InitRec(bd, currentNode);

            }
            return currentNode;

        }
        private Node AddNode(PersistentObject bdi, Node parentNode)
        {

            Node n = new Node(bdi.Name);
            n.Tag = bdi;
            n.Text = bdi.Name;
            if (parentNode != null)
            {
                parentNode.Nodes.Add(n);
            }
            else
            {
                mainTree.Nodes.Add(n);
            }
            return n;
        }
        private Node AddNode(string name, Node parentNode)
        {
            Node n = new Node(name);
            n.Text = name;
            if (parentNode != null)
            {
                parentNode.Nodes.Add(n);
            }
            else
            {
                mainTree.Nodes.Add(n);
            }
            return n;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.mainTree = new DevComponents.AdvTree.AdvTree();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.cmsConn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addDataSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editDataTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDataTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTree)).BeginInit();
            this.cmsConn.SuspendLayout();
            this.cmsTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(377, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // mainTree
            // 
            this.mainTree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.mainTree.AllowDrop = true;
            this.mainTree.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.mainTree.BackgroundStyle.Class = "TreeBorderKey";
            this.mainTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.mainTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTree.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.mainTree.Location = new System.Drawing.Point(0, 25);
            this.mainTree.Name = "mainTree";
            this.mainTree.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.mainTree.NodesConnector = this.nodeConnector1;
            this.mainTree.NodeStyle = this.elementStyle1;
            this.mainTree.PathSeparator = ";";
            this.mainTree.Size = new System.Drawing.Size(377, 461);
            this.mainTree.Styles.Add(this.elementStyle1);
            this.mainTree.TabIndex = 2;
            this.mainTree.Text = "advTree1";
            // 
            // node1
            // 
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // cmsConn
            // 
            this.cmsConn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDataSetToolStripMenuItem});
            this.cmsConn.Name = "cmsConn";
            this.cmsConn.Size = new System.Drawing.Size(140, 26);
            // 
            // addDataSetToolStripMenuItem
            // 
            this.addDataSetToolStripMenuItem.Name = "addDataSetToolStripMenuItem";
            this.addDataSetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addDataSetToolStripMenuItem.Text = "Add DataSet";
            // 
            // cmsTable
            // 
            this.cmsTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDataTableToolStripMenuItem,
            this.editDataTableToolStripMenuItem});
            this.cmsTable.Name = "cmsTable";
            this.cmsTable.Size = new System.Drawing.Size(153, 70);
            // 
            // editDataTableToolStripMenuItem
            // 
            this.editDataTableToolStripMenuItem.Name = "editDataTableToolStripMenuItem";
            this.editDataTableToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.editDataTableToolStripMenuItem.Text = "Edit DataTable";
            // 
            // addDataTableToolStripMenuItem
            // 
            this.addDataTableToolStripMenuItem.Name = "addDataTableToolStripMenuItem";
            this.addDataTableToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addDataTableToolStripMenuItem.Text = "Add DataTable";
            // 
            // DatasourceExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTree);
            this.Controls.Add(this.bar1);
            this.Name = "DataSourceExplorer";
            this.Size = new System.Drawing.Size(377, 486);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTree)).EndInit();
            this.cmsConn.ResumeLayout(false);
            this.cmsTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private Bar bar1;
        private AdvTree mainTree;
        private Node node1;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ContextMenuStrip cmsConn;
        private ToolStripMenuItem addDataSetToolStripMenuItem;
        private ContextMenuStrip cmsTable;
        private ToolStripMenuItem editDataTableToolStripMenuItem;
        private ToolStripMenuItem addDataTableToolStripMenuItem;
        #endregion
    }
}
