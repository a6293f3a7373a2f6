/*
 * Builds a user control holding one item panel at a fixed position, with a single micro chart item
 * stacked vertically inside it; apart from its name, no data or styling is set on the chart item
 * here.
 */
using Cymevio.Dashboard.Core;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public class ItemVisControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ItemPanel itemPanel1;
        private DevComponents.DotNetBar.MicroChartItem microChartItem1;

        public ItemVisControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.microChartItem1 = new DevComponents.DotNetBar.MicroChartItem();
            this.SuspendLayout();
            // 
            // itemPanel1
            // 
            this.itemPanel1.BackgroundStyle.Class = "ItemPanel";
            this.itemPanel1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemPanel1.ContainerControlProcessDialogKey = true;
            this.itemPanel1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.microChartItem1});
            this.itemPanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel1.LicenseKey = "YOUR-LICENSE-KEY";
            this.itemPanel1.Location = new System.Drawing.Point(124, 73);
            this.itemPanel1.Name = "itemPanel1";
            this.itemPanel1.Size = new System.Drawing.Size(225, 215);
            this.itemPanel1.TabIndex = 0;
            this.itemPanel1.Text = "itemPanel1";
            // 
            // microChartItem1
            // 
            this.microChartItem1.Name = "microChartItem1";
            // 
            // ItemVisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.itemPanel1);
            this.Name = "ItemVisControl";
            this.Size = new System.Drawing.Size(433, 341);
            this.ResumeLayout(false);
        }
    }
}
