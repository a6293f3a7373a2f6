/*
 * Designer-built user control hosting an AdvTree with editable cells, grid lines, one expanded
 * sample node and two 150-pixel columns.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class UserControl1 : UserControl
    {
        private IContainer components;
        private AdvTree advTree1;
        private Node node1;
        private NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;

        public UserControl1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes designer components along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            advTree1 = new AdvTree();
            node1 = new Node();
            nodeConnector1 = new NodeConnector();
            elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            columnHeader2 = new DevComponents.AdvTree.ColumnHeader();
            ((ISupportInitialize)(advTree1)).BeginInit();
            SuspendLayout();
            // 
            // advTree1
            // 
            advTree1.AccessibleRole = AccessibleRole.Outline;
            advTree1.BackColor = SystemColors.Window;
            advTree1.BackgroundStyle.Class = "TreeBorderKey";
            advTree1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            advTree1.CellEdit = true;
            advTree1.Columns.Add(columnHeader1);
            advTree1.Columns.Add(columnHeader2);
            advTree1.GridRowLines = true;
            advTree1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            advTree1.Location = new System.Drawing.Point(202, 51);
            advTree1.Name = "advTree1";
            advTree1.Nodes.AddRange(new Node[] { node1 });
            advTree1.NodesConnector = nodeConnector1;
            advTree1.NodeStyle = elementStyle1;
            advTree1.PathSeparator = ";";
            advTree1.Size = new System.Drawing.Size(406, 131);
            advTree1.Styles.Add(elementStyle1);
            advTree1.TabIndex = 0;
            advTree1.Text = "advTree1";
            // 
            // node1
            // 
            node1.Expanded = true;
            node1.Name = "node1";
            node1.Text = "node1";
            // 
            // nodeConnector1
            // 
            nodeConnector1.LineColor = SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            elementStyle1.Name = "elementStyle1";
            elementStyle1.TextColor = SystemColors.ControlText;
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "Column";
            columnHeader1.Width.Absolute = 150;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "Column";
            columnHeader2.Width.Absolute = 150;
            // 
            // UserControl1
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(advTree1);
            Name = "UserControl1";
            Size = new System.Drawing.Size(688, 211);
            ((ISupportInitialize)(advTree1)).EndInit();
            ResumeLayout(false);
        }
    }
}
