/*
 * Wraps a WebBrowser under a top toolbar whose Back, Forward and Refresh buttons call the
 * browser's navigation methods directly. Refresh can also be triggered with F5.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Shared.Win.Visualzer
{
    public class WebBrowserControl : UserControl
    {
        private IContainer components;
        private WebBrowser webBrowser1;
        private Bar bar2;
        private ButtonItem btnBackWebUI;
        private ButtonItem btnFOrward;
        private ButtonItem btnRefreshWebUI;

        public WebBrowserControl()
        {
            InitializeComponent();
        }

        private void btnBackWebUI_Click(object sender, EventArgs e)
        {
            webBrowser1.GoBack();
        }

        private void btnFOrward_Click(object sender, EventArgs e)
        {
            webBrowser1.GoForward();
        }

        private void btnRefreshWebUI_Click(object sender, EventArgs e)
        {
            // Reloads the current page.
            webBrowser1.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill browser is added before the Top bar, so the bar docks first and the browser
        /// takes the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            webBrowser1 = new WebBrowser();
            bar2 = new Bar();
            btnBackWebUI = new ButtonItem();
            btnFOrward = new ButtonItem();
            btnRefreshWebUI = new ButtonItem();
            ((ISupportInitialize)(bar2)).BeginInit();
            SuspendLayout();
            // 
            // webBrowser1
            // 
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.Location = new Point(0, 25);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new Size(755, 448);
            webBrowser1.TabIndex = 4;
            // 
            // bar2
            // 
            bar2.Dock = DockStyle.Top;
            bar2.Font = new Font("Segoe UI", 9F);
            bar2.IsMaximized = false;
            bar2.Items.AddRange(new BaseItem[] {
            btnBackWebUI,
            btnFOrward,
            btnRefreshWebUI});
            bar2.Location = new Point(0, 0);
            bar2.Name = "bar2";
            bar2.RoundCorners = false;
            bar2.Size = new Size(755, 25);
            bar2.Stretch = true;
            bar2.Style = eDotNetBarStyle.StyleManagerControlled;
            bar2.TabIndex = 3;
            bar2.TabStop = false;
            bar2.Text = "bar2";
            // 
            // btnBackWebUI
            // 
            btnBackWebUI.ButtonStyle = eButtonStyle.TextOnlyAlways;
            btnBackWebUI.Name = "btnBackWebUI";
            btnBackWebUI.Text = "Back";
            btnBackWebUI.Click += btnBackWebUI_Click;
            // 
            // btnFOrward
            // 
            btnFOrward.ButtonStyle = eButtonStyle.TextOnlyAlways;
            btnFOrward.Name = "btnFOrward";
            btnFOrward.Text = "Forward";
            btnFOrward.Click += btnFOrward_Click;
            // 
            // btnRefreshWebUI
            // 
            btnRefreshWebUI.BeginGroup = true;
            btnRefreshWebUI.ButtonStyle = eButtonStyle.TextOnlyAlways;
            btnRefreshWebUI.Name = "btnRefreshWebUI";
            btnRefreshWebUI.Shortcuts.Add(eShortcut.F5);
            btnRefreshWebUI.Text = "Refresh";
            btnRefreshWebUI.Click += btnRefreshWebUI_Click;
            // 
            // WebBrowserControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(webBrowser1);
            Controls.Add(bar2);
            Name = "WebBrowserControl";
            Size = new Size(755, 473);
            ((ISupportInitialize)(bar2)).EndInit();
            ResumeLayout(false);
        }
    }
}
