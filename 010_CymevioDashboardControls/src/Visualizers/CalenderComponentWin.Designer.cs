namespace Cymevio.Dashboard.Controls.Visualizers
{
    partial class CalenderComponentWin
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
            this.calendarAdv = new DevComponents.Editors.DateTimeAdv.MonthCalendarAdv();
            this.SuspendLayout();
            // 
            // calendarAdv
            // 
            this.calendarAdv.AutoSize = true;
            this.calendarAdv.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.calendarAdv.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calendarAdv.BackgroundStyle.BorderBottomWidth = 1;
            this.calendarAdv.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.calendarAdv.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calendarAdv.BackgroundStyle.BorderLeftWidth = 1;
            this.calendarAdv.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calendarAdv.BackgroundStyle.BorderRightWidth = 1;
            this.calendarAdv.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calendarAdv.BackgroundStyle.BorderTopWidth = 1;
            this.calendarAdv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.calendarAdv.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.calendarAdv.ContainerControlProcessDialogKey = true;
            this.calendarAdv.DisplayMonth = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.calendarAdv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarAdv.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.calendarAdv.Location = new System.Drawing.Point(0, 0);
            this.calendarAdv.Name = "calendarAdv";
            this.calendarAdv.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.calendarAdv.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.calendarAdv.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.calendarAdv.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.calendarAdv.Size = new System.Drawing.Size(170, 131);
            this.calendarAdv.TabIndex = 0;
            this.calendarAdv.Text = "monthCalendarAdv1";
            // 
            // CalenderComponentWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.calendarAdv);
            this.Name = "CalenderComponentWin";
            this.Size = new System.Drawing.Size(175, 136);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.Editors.DateTimeAdv.MonthCalendarAdv calendarAdv;
    }
}
