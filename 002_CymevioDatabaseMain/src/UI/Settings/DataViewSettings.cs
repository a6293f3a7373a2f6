/*
 * An empty settings page: a UserControl with only designer sizing and no child controls or
 * settings fields. Dispose releases the designer's component container when there is one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Main.UI.Settings
{
    public class DataViewSettings : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public DataViewSettings()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DataViewSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DataViewSettings";
            this.Size = new System.Drawing.Size(466, 395);
            this.ResumeLayout(false);
        }
    }
}
