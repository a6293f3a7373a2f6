namespace Cymevio.Database.Monitoring.Controls
{
    partial class MonitorItemControl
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
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.lbTitle = new DevComponents.DotNetBar.LabelItem();
            this.lvInterval = new DevComponents.DotNetBar.LabelItem();
            this.cbTimeInterval = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem9 = new DevComponents.Editors.ComboItem();
            this.comboItem8 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.comboItem7 = new DevComponents.Editors.ComboItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.lbParameter = new DevComponents.DotNetBar.LabelItem();
            this.cbParameter = new DevComponents.DotNetBar.ComboBoxItem();
            this.btnStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnStop = new DevComponents.DotNetBar.ButtonItem();
            this.panelMain = new DevComponents.DotNetBar.PanelEx();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "bar1 (bar1)";
            this.bar1.AccessibleName = "bar1";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.DockedBorderStyle = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.bar1.DockTabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Top;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lbTitle,
            this.lvInterval,
            this.cbTimeInterval,
            this.lbParameter,
            this.cbParameter,
            this.btnStart,
            this.btnStop});
            this.bar1.ItemSpacing = 5;
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Margin = new System.Windows.Forms.Padding(0);
            this.bar1.Name = "bar1";
            this.bar1.PaddingBottom = 0;
            this.bar1.PaddingLeft = 0;
            this.bar1.PaddingRight = 0;
            this.bar1.PaddingTop = 0;
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(609, 31);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 12;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // lbTitle
            // 
            this.lbTitle.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Text = "...";
            // 
            // lvInterval
            // 
            this.lvInterval.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lvInterval.Name = "lvInterval";
            this.lvInterval.Text = "Interval:";
            this.lvInterval.Visible = false;
            // 
            // cbTimeInterval
            // 
            this.cbTimeInterval.ComboWidth = 60;
            this.cbTimeInterval.DropDownHeight = 106;
            this.cbTimeInterval.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.cbTimeInterval.ItemHeight = 16;
            this.cbTimeInterval.Items.AddRange(new object[] {
            this.comboItem9,
            this.comboItem8,
            this.comboItem6,
            this.comboItem7,
            this.comboItem1,
            this.comboItem2,
            this.comboItem3,
            this.comboItem4,
            this.comboItem5});
            this.cbTimeInterval.Name = "cbTimeInterval";
            this.cbTimeInterval.Visible = false;
            this.cbTimeInterval.SelectedIndexChanged += new System.EventHandler(this.cbTimeInterval_SelectedIndexChanged);
            this.cbTimeInterval.Click += new System.EventHandler(this.cbTimeInterval_Click);
            // 
            // comboItem9
            // 
            this.comboItem9.Text = "500 mil.sec.";
            // 
            // comboItem8
            // 
            this.comboItem8.Text = "1 sec.";
            // 
            // comboItem6
            // 
            this.comboItem6.Text = "5 sec.";
            // 
            // comboItem7
            // 
            this.comboItem7.Text = "15 sec.";
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "30 sec.";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "1 min.";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "5 min.";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "15 min.";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "30 min.";
            // 
            // lbParameter
            // 
            this.lbParameter.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbParameter.Name = "lbParameter";
            this.lbParameter.Text = "...";
            this.lbParameter.Visible = false;
            // 
            // cbParameter
            // 
            this.cbParameter.ComboWidth = 120;
            this.cbParameter.DropDownHeight = 90;
            this.cbParameter.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.cbParameter.ItemHeight = 16;
            this.cbParameter.Name = "cbParameter";
            this.cbParameter.Visible = false;
            this.cbParameter.Click += new System.EventHandler(this.cbParameter_Click);
            // 
            // btnStart
            // 
            this.btnStart.ImagePaddingHorizontal = 2;
            this.btnStart.ImagePaddingVertical = 2;
            this.btnStart.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnStart.Name = "btnStart";
            this.btnStart.Text = "Start";
            this.btnStart.Tooltip = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnStop
            // 
            this.btnStop.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "Stop";
            this.btnStop.Tooltip = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // panelMain
            // 
            this.panelMain.CanvasColor = System.Drawing.Color.Transparent;
            this.panelMain.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelMain.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 31);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(609, 367);
            this.panelMain.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelMain.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.panelMain.Style.BackColor2.Color = System.Drawing.Color.Transparent;
            this.panelMain.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelMain.Style.GradientAngle = 90;
            this.panelMain.TabIndex = 13;
            // 
            // MonitorItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.bar1);
            this.Name = "MonitorItemControl";
            this.Size = new System.Drawing.Size(609, 398);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnStart;
        private DevComponents.DotNetBar.ButtonItem btnStop;
        private DevComponents.DotNetBar.PanelEx panelMain;
        private DevComponents.DotNetBar.LabelItem lbTitle;
        private DevComponents.DotNetBar.LabelItem lbParameter;
        private DevComponents.DotNetBar.ComboBoxItem cbParameter;
        private DevComponents.DotNetBar.ComboBoxItem cbTimeInterval;
        private DevComponents.DotNetBar.LabelItem lvInterval;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private DevComponents.Editors.ComboItem comboItem7;
        private DevComponents.Editors.ComboItem comboItem8;
        private DevComponents.Editors.ComboItem comboItem9;
    }
}
