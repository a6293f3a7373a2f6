namespace Cymevio.Database.Main.Dialogs {
    partial class TableCopyDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbNewTableName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.radbtnStructure = new System.Windows.Forms.RadioButton();
            this.radbtnStructureData = new System.Windows.Forms.RadioButton();
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.tbWhereCondition = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbNewTableName);
            this.groupBox1.Location = new System.Drawing.Point(12, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(407, 53);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "New Table Name:";
            // 
            // tbNewTableName
            // 
            // 
            // 
            // 
            this.tbNewTableName.Border.Class = "TextBoxBorder";
            this.tbNewTableName.Location = new System.Drawing.Point(140, 21);
            this.tbNewTableName.Name = "tbNewTableName";
            this.tbNewTableName.Size = new System.Drawing.Size(249, 20);
            this.tbNewTableName.TabIndex = 0;
            // 
            // radbtnStructure
            // 
            this.radbtnStructure.AutoSize = true;
            this.radbtnStructure.Location = new System.Drawing.Point(12, 87);
            this.radbtnStructure.Name = "radbtnStructure";
            this.radbtnStructure.Size = new System.Drawing.Size(119, 17);
            this.radbtnStructure.TabIndex = 1;
            this.radbtnStructure.TabStop = true;
            this.radbtnStructure.Text = "Copy Structure Only";
            this.radbtnStructure.UseVisualStyleBackColor = true;
            this.radbtnStructure.CheckedChanged += new System.EventHandler(this.radbtnStructure_CheckedChanged);
            // 
            // radbtnStructureData
            // 
            this.radbtnStructureData.AutoSize = true;
            this.radbtnStructureData.Location = new System.Drawing.Point(171, 87);
            this.radbtnStructureData.Name = "radbtnStructureData";
            this.radbtnStructureData.Size = new System.Drawing.Size(142, 17);
            this.radbtnStructureData.TabIndex = 2;
            this.radbtnStructureData.TabStop = true;
            this.radbtnStructureData.Text = "Copy Structure and Data";
            this.radbtnStructureData.UseVisualStyleBackColor = true;
            this.radbtnStructureData.CheckedChanged += new System.EventHandler(this.radbtnSutData_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.Location = new System.Drawing.Point(237, 227);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 26);
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(328, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 26);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbWhereCondition
            // 
            this.tbWhereCondition.Location = new System.Drawing.Point(3, 41);
            this.tbWhereCondition.Multiline = true;
            this.tbWhereCondition.Name = "tbWhereCondition";
            this.tbWhereCondition.Size = new System.Drawing.Size(401, 50);
            this.tbWhereCondition.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbWhereCondition);
            this.groupBox2.Location = new System.Drawing.Point(12, 122);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(407, 97);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "SQL WHERE Condition";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(145, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Example: a >500 AND b>200";
            // 
            // TableCopyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 261);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.radbtnStructureData);
            this.Controls.Add(this.radbtnStructure);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableCopyDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Table to...";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radbtnStructure;
        private System.Windows.Forms.RadioButton radbtnStructureData;
        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.TextBoxX tbNewTableName;
        private System.Windows.Forms.TextBox tbWhereCondition;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
