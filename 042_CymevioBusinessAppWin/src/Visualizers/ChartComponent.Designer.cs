namespace Cymevio.Business.App.Win.Visualizers
{
    partial class ChartComponent
    {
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
            ChartViewer = new Cymevio.Charting.Win.MSChartControl();
            this.SuspendLayout();
            // 
            // ChartViewer
            // 
            ChartViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            ChartViewer.Location = new System.Drawing.Point(0, 0);
            ChartViewer.Name = "ChartViewer";
            ChartViewer.Size = new System.Drawing.Size(798, 505);
            ChartViewer.TabIndex = 0;
            // 
            // ChartComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(ChartViewer);
            this.Name = "ChartVisControl";
            this.Size = new System.Drawing.Size(798, 505);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
