/*
 * A dialog that asks an update service, through UpdateCheckManager, whether a newer version exists
 * than the one passed to the constructor, and shows the answer in its labels. The check button
 * runs UpdateCheck, which advances the progress bar, subscribes updateCheck_OnUpdate to the
 * manager's OnUpdate event and then calls CheckForUpdate. The handler fills the bar, shows or
 * hides the download button and unsubscribes. Exceptions thrown inside the try block appear in the
 * red error label, and the download button opens the project page with Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Common.Util;
using Cymevio.Common.Web;

namespace Cymevio.Database.Main.Dialogs
{
    public class UpdateCheckForm : DevComponents.DotNetBar.Office2007Form
    {
        private System.Version m_CurVersion;
        private UpdateCheckManager m_UpdateCheck;
        private System.ComponentModel.IContainer components = null;
        private ButtonX CheckForUpdateButton;
        private ButtonX CloseButton;
        private DevComponents.DotNetBar.Controls.ProgressBarX updateStatusBar;
        private ButtonX updateButton;
        private Label updateStatus;
        private Label errorLabel;
        private Label versionLabel;

        public UpdateCheckForm(System.Version curVersion)
        {
            InitializeComponent();

            updateStatusBar.Step = 5;
            m_CurVersion = curVersion;
        }

        /// <summary>
        /// Checks the webserver for an updated version of the application and gives
        /// the update to the user
        /// </summary>
        public void UpdateCheck()
        {
            updateStatusBar.Value = 5;
            WebFetch fetch = new WebFetch();
            updateStatusBar.Value = 10;

            try
            {
                updateStatusBar.Value = 50;
                // Each check creates a fresh manager and stores it, so the handler can later
                // unsubscribe from the same instance.
                m_UpdateCheck = new UpdateCheckManager();
                // The handler is attached before CheckForUpdate is called, so it is already in
                // place when the manager reports its result.
                m_UpdateCheck.OnUpdate += new UpdateCheckManager.UpdateEvent(updateCheck_OnUpdate);
                m_UpdateCheck.CheckForUpdate(@"http://updates.example/php/update.php", m_CurVersion);
            }
            catch (Exception exc)
            {
                // Only exceptions thrown while creating the manager, subscribing or calling
                // CheckForUpdate reach this label; the progress bar is left at 50.
                errorLabel.Text = "Sorry the update server is currently down, please try again later. Error: " + exc.Message;
            }
        }

        /// <summary>
        /// Gets called when the web update check returns the current version
        /// and whether or not the user is out of date.
        /// </summary>
        void updateCheck_OnUpdate(System.Version currentVersion, System.Version onlineVersion, bool isUpdated)
        {
            // Any result sets the bar to full, whether or not the installed version is out of
            // date.
            updateStatusBar.Value = 100;

            // A true isUpdated is treated as "the installed version is out of date": the button
            // for getting the new version is shown, along with both version numbers.
            if (isUpdated)
            {
                updateButton.Visible = true;
                updateStatus.Text = "You do not have the latest version.";
                versionLabel.Text = "You have " + currentVersion.ToString() + " the latest version was " + onlineVersion.ToString();
            }
            else
            {
                updateButton.Visible = false;
                updateStatus.Text = "Latest version installed.";
            }

            // A new delegate for the same method and target compares equal to the one added in
            // UpdateCheck, so this removes that subscription.
            if (m_UpdateCheck != null)
                m_UpdateCheck.OnUpdate -= new UpdateCheckManager.UpdateEvent(updateCheck_OnUpdate);
        }

        private void ChecForUpdateButton_Click(object sender, EventArgs e)
        {
            UpdateCheck();
        }

        private void UpdateVersionButton_Click(object sender, EventArgs e)
        {
            try { Process.Start(@"http://updates.example/projects.html"); }
            catch (Exception exc)
            {
                // If opening the page fails, for example because no handler is registered for the
                // link, the exception message is shown instead of letting it escape the click
                // handler.
                MessageBox.Show(this, exc.Message);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Secret Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Evil secret designer code
        /// </summary>
        private void InitializeComponent()
        {
            this.CheckForUpdateButton = new DevComponents.DotNetBar.ButtonX();
            this.CloseButton = new DevComponents.DotNetBar.ButtonX();
            this.updateStatusBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.updateButton = new DevComponents.DotNetBar.ButtonX();
            this.updateStatus = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CheckForUpdateButton
            // 
            this.CheckForUpdateButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CheckForUpdateButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.CheckForUpdateButton.Location = new System.Drawing.Point(12, 51);
            this.CheckForUpdateButton.Name = "CheckForUpdateButton";
            this.CheckForUpdateButton.Size = new System.Drawing.Size(116, 23);
            this.CheckForUpdateButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CheckForUpdateButton.TabIndex = 0;
            this.CheckForUpdateButton.Text = "Check for an update";
            this.CheckForUpdateButton.Click += new System.EventHandler(this.ChecForUpdateButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.CloseButton.Location = new System.Drawing.Point(291, 158);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // updateStatusBar
            // 
            this.updateStatusBar.BackgroundStyle.Class = "";
            this.updateStatusBar.Location = new System.Drawing.Point(12, 26);
            this.updateStatusBar.Name = "updateStatusBar";
            this.updateStatusBar.Size = new System.Drawing.Size(349, 23);
            this.updateStatusBar.TabIndex = 2;
            this.updateStatusBar.Text = "progressBarX1";
            // 
            // updateButton
            // 
            this.updateButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.updateButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.updateButton.Location = new System.Drawing.Point(136, 158);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(149, 23);
            this.updateButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.updateButton.TabIndex = 3;
            this.updateButton.Text = "Get the latest version online";
            this.updateButton.Visible = false;
            this.updateButton.Click += new System.EventHandler(this.UpdateVersionButton_Click);
            // 
            // updateStatus
            // 
            this.updateStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.updateStatus.Location = new System.Drawing.Point(18, 6);
            this.updateStatus.Name = "updateStatus";
            this.updateStatus.Size = new System.Drawing.Size(343, 17);
            this.updateStatus.TabIndex = 4;
            // 
            // errorLabel
            // 
            this.errorLabel.ForeColor = System.Drawing.Color.Red;
            this.errorLabel.Location = new System.Drawing.Point(12, 116);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(349, 39);
            this.errorLabel.TabIndex = 5;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(12, 77);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(349, 52);
            this.versionLabel.TabIndex = 6;
            // 
            // UpdateCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 191);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.updateStatus);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.updateStatusBar);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.CheckForUpdateButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(381, 217);
            this.Name = "UpdateCheckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Check";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
