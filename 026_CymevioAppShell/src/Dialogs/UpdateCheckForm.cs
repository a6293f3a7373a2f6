/*
 * Dialog that checks whether a newer product version exists and reports the result. Each check
 * creates a new UpdateCheckManager, subscribes to its OnUpdate event and passes it the URL,
 * product name and current version given to the constructor. The handler fills the labels, shows
 * the download button only when an update is reported, and then unsubscribes, so repeated checks
 * do not stack handlers.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Util;
using Cymevio.Common.Web;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.App.Shell.Dialogs
{
    public class UpdateCheckForm : Form
    {
        private readonly Version curVersion;
        private readonly string ProductName;
        private UpdateCheckManager updateCheck;
        private readonly string url;

        private IContainer components;
        private ButtonX btnUpdateCheck;
        private ButtonX btnClose;
        private ProgressBarX progressBarX1;
        private ButtonX btnGetNewVersion;
        private Label lbInfo;
        private Label labelError;
        private Label lbVersion;

        /// <summary>
        /// The parameter named ProductName hides the inherited Form property, so the assignment
        /// below goes through this to reach the field.
        /// </summary>
        public UpdateCheckForm(string ProductName, string url, Version curVersion)
        {
            this.InitializeComponent();
            this.progressBarX1.Step = 5;
            this.curVersion = curVersion;
            this.url = url;
            this.ProductName = ProductName;
        }

        /// <summary>
        /// The progress bar is set to fixed values as stages pass, and the handler sets it to 100.
        /// An exception thrown directly by CheckForUpdate goes to labelError, while an error
        /// delivered through the event goes to lbInfo.
        /// </summary>
        public void UpdateCheck()
        {
            this.progressBarX1.Value = 5;
#pragma warning disable S1481 // Unused local variables should be removed
            WebFetch webFetch = new WebFetch();
#pragma warning restore S1481 // Unused local variables should be removed
            this.progressBarX1.Value = 10;

            try
            {
                this.progressBarX1.Value = 50;
                this.updateCheck = new UpdateCheckManager();
                this.updateCheck.OnUpdate += UpdateCheck_OnUpdate;
                this.updateCheck.CheckForUpdate(this.url, this.ProductName, this.curVersion);
            }
            catch (Exception ex)
            {
                this.labelError.Text = "Error:" + ex.Message;
            }
        }

        /// <summary>
        /// The update flag is checked before the exception, so an update report wins even when an
        /// exception is also passed.
        /// </summary>
        private void UpdateCheck_OnUpdate(Version currentVer, Version newVer, bool update, Exception exp)
        {
            this.progressBarX1.Value = 100;
            if (update)
            {
                this.btnGetNewVersion.Visible = true;
                this.lbInfo.Text = "You are not uptodate. New version is available now!";
                this.lbVersion.Text = "Your Version:" + currentVer + "\nNew Version:" + newVer;
            }
            else if (exp != null)
            {
                this.btnGetNewVersion.Visible = false;
                this.lbInfo.Text = "Error:" + exp.Message;
            }
            else
            {
                this.btnGetNewVersion.Visible = false;
                this.lbInfo.Text = "You have the latest version!";
            }

            // Detaching here means each manager reports to this form at most once.
            if (this.updateCheck != null)
            {
                this.updateCheck.OnUpdate -= UpdateCheck_OnUpdate;
            }
        }

        private void btnUpdateCheck_Click(object sender, EventArgs e)
        {
            this.UpdateCheck();
        }


        /// <summary>
        /// A failure to open the download page is shown in a message box owned by this form rather
        /// than thrown.
        /// </summary>
        private void btnGetNewVersion_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("https://www.product-updates.example");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form free its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnUpdateCheck = new ButtonX();
            this.btnClose = new ButtonX();
            this.progressBarX1 = new ProgressBarX();
            this.btnGetNewVersion = new ButtonX();
            this.lbInfo = new Label();
            this.labelError = new Label();
            this.lbVersion = new Label();
            this.SuspendLayout();
            // 
            // btnUpdateCheck
            // 
            this.btnUpdateCheck.AccessibleRole = AccessibleRole.PushButton;
            this.btnUpdateCheck.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnUpdateCheck.Location = new Point(12, 51);
            this.btnUpdateCheck.Name = "btnUpdateCheck";
            this.btnUpdateCheck.Size = new Size(116, 26);
            this.btnUpdateCheck.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnUpdateCheck.TabIndex = 0;
            this.btnUpdateCheck.Text = "Check for &Updates";
            this.btnUpdateCheck.Click += new EventHandler(this.btnUpdateCheck_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = AccessibleRole.PushButton;
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnClose.Location = new Point(302, 176);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 34);
            this.btnClose.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.CornerType = eCornerType.Square;
            this.progressBarX1.Location = new Point(12, 26);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new Size(349, 23);
            this.progressBarX1.TabIndex = 2;
            this.progressBarX1.Text = "progressBarX1";
            // 
            // btnGetNewVersion
            // 
            this.btnGetNewVersion.AccessibleRole = AccessibleRole.PushButton;
            this.btnGetNewVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnGetNewVersion.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnGetNewVersion.Location = new Point(147, 176);
            this.btnGetNewVersion.Name = "btnGetNewVersion";
            this.btnGetNewVersion.Size = new Size(149, 34);
            this.btnGetNewVersion.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnGetNewVersion.TabIndex = 3;
            this.btnGetNewVersion.Text = "&Get Latest Version...";
            this.btnGetNewVersion.Visible = false;
            this.btnGetNewVersion.Click += new EventHandler(this.btnGetNewVersion_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbInfo.Location = new Point(18, 6);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new Size(343, 17);
            this.lbInfo.TabIndex = 4;
            // 
            // labelError
            // 
            this.labelError.ForeColor = Color.Red;
            this.labelError.Location = new Point(12, 116);
            this.labelError.Name = "labelError";
            this.labelError.Size = new Size(349, 39);
            this.labelError.TabIndex = 5;
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new Point(12, 87);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new Size(349, 86);
            this.lbVersion.TabIndex = 6;
            // 
            // UpdateCheckForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(385, 220);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnGetNewVersion);
            this.Controls.Add(this.progressBarX1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpdateCheck);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(381, 217);
            this.Name = "UpdateCheckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Update Check";
            this.ResumeLayout(false);
        }
    }
}
