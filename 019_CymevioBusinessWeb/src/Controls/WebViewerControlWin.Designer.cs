using System.Drawing;
using System.Windows.Forms;

using Cymevio.ChartEx.Controls;

namespace Cymevio.Business.Web.Controls
{
    partial class WebViewerControlWin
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
            this.webPageViewer = new WebViewerWin();
            this.SuspendLayout();
            // 
            // webPageViewer
            // 
            this.webPageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webPageViewer.Location = new System.Drawing.Point(0, 0);
            this.webPageViewer.Name = "webPageViewer";
            this.webPageViewer.Size = new System.Drawing.Size(860, 479);
            this.webPageViewer.TabIndex = 0;
            // 
            // WebViewerControlWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webPageViewer);
            this.Name = "WebViewerControlWin";
            this.Size = new System.Drawing.Size(860, 479);
            this.ResumeLayout(false);

        }

        #endregion

        private WebViewerWin webPageViewer;
    }
}
