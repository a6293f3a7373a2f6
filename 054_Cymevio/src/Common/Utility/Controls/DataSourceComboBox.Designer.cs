namespace Cymevio.Common.Utility.Controls
{
    partial class DataSourceComboBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbItems = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.SuspendLayout();
            // 
            // cbItems
            // 
            this.cbItems.DisplayMember = "Text";
            this.cbItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbItems.FormattingEnabled = true;
            this.cbItems.ItemHeight = 14;
            this.cbItems.Location = new System.Drawing.Point(0, 0);
            this.cbItems.Name = "cbItems";
            this.cbItems.Size = new System.Drawing.Size(310, 20);
            this.cbItems.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbItems.TabIndex = 1;
            // 
            // DataSourceComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbItems);
            this.Name = "DataSourceComboBox";
            this.Size = new System.Drawing.Size(310, 23);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ComboBoxEx cbItems;
    }
}
