/*
 * A modal options dialog that puts settings editors for the application's shared settings into one
 * panel and keeps a deep copy of those settings, taken when the dialog opens, so Cancel can
 * restore them. The constructor must run InitializeComponent before InitEditors, because the
 * editors are added to the panel that InitializeComponent creates. Both editors fill that panel,
 * so only the one brought to the front last is visible. The General side-bar button brings the
 * general editor forward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Database.Main.Data.Settings;
using Cymevio.Database.Main.UI.Settings;

namespace Cymevio.Database.Main.Dialogs
{
    public class OptionsDialog : DevComponents.DotNetBar.Office2007Form
    {
        private SplitContainer m_MainSplitConainter;
        private System.Windows.Forms.Panel m_DataContaierPanel;
        private DevComponents.DotNetBar.SideBar m_MainSideBar;
        private DevComponents.DotNetBar.ButtonX m_OKBtn;
        private DevComponents.DotNetBar.ButtonX m_CancelBtn;
        private DevComponents.DotNetBar.SideBarPanelItem sideBarPanelItem1;
        private DevComponents.DotNetBar.ButtonItem m_GeneralButtonItem;
        private System.ComponentModel.IContainer components = null;
        private AppSettings m_Settings = null;
        private AppSettings m_BackUpSettings = null;
        private GeneralSettingsEditor m_GeneralEditor;
        private GuiStyleControl m_GuiStyleEditor;

        // Cleanup
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer method
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MainSplitConainter = new System.Windows.Forms.SplitContainer();
            this.m_MainSideBar = new DevComponents.DotNetBar.SideBar();
            this.sideBarPanelItem1 = new DevComponents.DotNetBar.SideBarPanelItem();
            this.m_GeneralButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.m_DataContaierPanel = new System.Windows.Forms.Panel();
            this.m_OKBtn = new DevComponents.DotNetBar.ButtonX();
            this.m_CancelBtn = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.m_MainSplitConainter)).BeginInit();
            this.m_MainSplitConainter.Panel1.SuspendLayout();
            this.m_MainSplitConainter.Panel2.SuspendLayout();
            this.m_MainSplitConainter.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MainSplitConainter
            // 
            this.m_MainSplitConainter.Location = new System.Drawing.Point(4, 2);
            this.m_MainSplitConainter.Name = "m_MainSplitConainter";
            // 
            // m_MainSplitConainter.Panel1
            // 
            this.m_MainSplitConainter.Panel1.Controls.Add(this.m_MainSideBar);
            // 
            // m_MainSplitConainter.Panel2
            // 
            this.m_MainSplitConainter.Panel2.Controls.Add(this.m_DataContaierPanel);
            this.m_MainSplitConainter.Size = new System.Drawing.Size(680, 367);
            this.m_MainSplitConainter.SplitterDistance = 160;
            this.m_MainSplitConainter.TabIndex = 5;
            // 
            // m_MainSideBar
            // 
            this.m_MainSideBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.m_MainSideBar.BorderStyle = DevComponents.DotNetBar.eBorderType.None;
            this.m_MainSideBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MainSideBar.ExpandedPanel = this.sideBarPanelItem1;
            this.m_MainSideBar.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.m_MainSideBar.Location = new System.Drawing.Point(0, 0);
            this.m_MainSideBar.Name = "m_MainSideBar";
            this.m_MainSideBar.Panels.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.sideBarPanelItem1});
            this.m_MainSideBar.Size = new System.Drawing.Size(160, 367);
            this.m_MainSideBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.m_MainSideBar.TabIndex = 0;
            this.m_MainSideBar.Text = "sideBar1";
            // 
            // sideBarPanelItem1
            // 
            this.sideBarPanelItem1.FontBold = true;
            this.sideBarPanelItem1.Name = "sideBarPanelItem1";
            this.sideBarPanelItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.m_GeneralButtonItem});
            this.sideBarPanelItem1.Text = "Options";
            // 
            // m_GeneralButtonItem
            // 
            this.m_GeneralButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.m_GeneralButtonItem.Checked = true;
            this.m_GeneralButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.m_GeneralButtonItem.Name = "m_GeneralButtonItem";
            this.m_GeneralButtonItem.Text = "General Settings";
            this.m_GeneralButtonItem.Click += new System.EventHandler(this.m_GeneralButtonItem_Click);
            // 
            // m_DataContaierPanel
            // 
            this.m_DataContaierPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DataContaierPanel.Location = new System.Drawing.Point(0, 0);
            this.m_DataContaierPanel.Name = "m_DataContaierPanel";
            this.m_DataContaierPanel.Size = new System.Drawing.Size(516, 367);
            this.m_DataContaierPanel.TabIndex = 0;
            // 
            // m_OKBtn
            // 
            this.m_OKBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OKBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKBtn.Location = new System.Drawing.Point(599, 384);
            this.m_OKBtn.Name = "m_OKBtn";
            this.m_OKBtn.Size = new System.Drawing.Size(85, 26);
            this.m_OKBtn.TabIndex = 8;
            this.m_OKBtn.Text = "Okay";
            // 
            // m_CancelBtn
            // 
            this.m_CancelBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CancelBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelBtn.Click += new System.EventHandler(this.m_CancelBtn_Click);
            this.m_CancelBtn.Location = new System.Drawing.Point(508, 384);
            this.m_CancelBtn.Name = "m_CancelBtn";
            this.m_CancelBtn.Size = new System.Drawing.Size(85, 26);
            this.m_CancelBtn.TabIndex = 9;
            this.m_CancelBtn.Text = "Cancel";
            // 
            // OptionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 429);
            this.ControlBox = false;
            this.Controls.Add(this.m_CancelBtn);
            this.Controls.Add(this.m_OKBtn);
            this.Controls.Add(this.m_MainSplitConainter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(695, 437);
            this.Name = "OptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Options";
            this.m_MainSplitConainter.Panel1.ResumeLayout(false);
            this.m_MainSplitConainter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_MainSplitConainter)).EndInit();
            this.m_MainSplitConainter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public OptionsDialog()
        {
            InitializeComponent();

            m_Settings = Env.DefaultInstance.Settings;
            // The clone is taken before any editor exists, so it holds the settings exactly as
            // they were when the dialog opened.
            m_BackUpSettings = m_Settings.DeepClone() as AppSettings;
            InitEditors(); 
        }

        public void InitEditors()
        {
            // Add the editors to the container panel
            m_GeneralEditor = new GeneralSettingsEditor(m_Settings.GeneralSettings);
            m_GeneralEditor.Dock = DockStyle.Fill;
            m_DataContaierPanel.Controls.Add(m_GeneralEditor);

            m_GuiStyleEditor = new GuiStyleControl(m_Settings.GeneralSettings);
            m_GuiStyleEditor.Dock = DockStyle.Fill;
            m_DataContaierPanel.Controls.Add(m_GuiStyleEditor);

            // Both editors fill the same panel, so this decides which one is visible at first; it
            // matches the General button, which the designer marks as checked.
            m_GeneralEditor.BringToFront();
        }

        #region Button Event Handlers
        private void m_GeneralButtonItem_Click(object sender, EventArgs e)
        {
            m_GeneralEditor.BringToFront();
        }

        private void m_GuiStyleButtonItem_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void m_CancelBtn_Click(object sender, EventArgs e)
        {
            // Restore original settings
            if (m_BackUpSettings != null)
                Env.DefaultInstance.Settings = m_BackUpSettings;

            Close();
        }

        private void m_OKBtn_Click(object sender, EventArgs e)
        {
            m_GuiStyleEditor.BringToFront();
        }
        #endregion
    }
}
