namespace Cymevio.Dashboard.Controls.Visualizers
{
    partial class DataEditorVisualizer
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
            this.DataGridView = new Cymevio.Database.Shared.Win.DataView.TableDataView();
            this.SuspendLayout();
            // 
            // DataGridView
            // 
            this.DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView.Location = new System.Drawing.Point(0, 0);
            this.DataGridView.Name = "DataGridView";
            this.DataGridView.Size = new System.Drawing.Size(459, 355);
            this.DataGridView.TabIndex = 0;
            // 
            // DataEditorVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DataGridView);
            this.Name = "DbTableVisControl";
            this.Size = new System.Drawing.Size(459, 355);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
