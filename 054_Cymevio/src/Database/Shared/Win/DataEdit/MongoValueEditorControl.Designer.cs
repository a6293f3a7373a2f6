namespace Cymevio.Database.Shared.Win.DataEdit
{
    partial class MongoValueEditorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panelEdit = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelEdit
            // 
            this.panelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEdit.Location = new System.Drawing.Point(0, 0);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(418, 127);
            this.panelEdit.TabIndex = 0;
            // 
            // MongoDataEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelEdit);
            this.Name = "MongoDataEditorControl";
            this.Size = new System.Drawing.Size(418, 127);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelEdit;
    }
}
