/*
 * A dialog that collects a project file path and a password, either to create a new project or to
 * open an existing one. Show builds it, with newProject set to the inverse of initproject, and
 * runs it modally. While it is open, an Application.Idle handler enables OK only when a path is
 * set and, for a new project with the password box checked, a password is entered. On OK the path
 * gets a default extension if it has none, the password is picked by mode, and the dialog closes
 * with OK only if the project service accepts the pair; callers then read ProjectFullPath and
 * ProjectPassword.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework;
using Cymevio.Common.Gui;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Logic.Win
{
	public class ProjectSetupDialog : OfficeForm
	{
		AppInfo ai;
        EventHandler idleHandler;

        public string ProjectFullPath = string.Empty;
        public string ProjectPassword = string.Empty;

        IMessageService ims = null;
        bool newProject = false;

        Form parentForm = null;
        IConnectionService service = null;
        IProjectService ips = null;

        private System.ComponentModel.IContainer components = null;
        private ButtonX btnCancel;
        private ButtonX btnBrowseFile;
        private TextBoxX tbProjectFile;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private LabelX labelX2;
        private TextBoxX tbPassword;
        private LabelX labelX1;
        private CheckBoxX cbUsePass;
        private ButtonX btnOK;
        private Label lbBrowse;
        private Label label2;

        public ProjectSetupDialog(Form parent,
             IProjectService ips,
             AppInfo ai,
             IConnectionService ics,
             IMessageService ims,
             bool newProject,
             string projFile,
             string pass)
        {
            InitializeComponent();

            this.ai = ai;
            this.parentForm = parent;
            this.service = ics;
            this.ips = ips;
            this.ims = ims;
            this.newProject = newProject;

            // A new project starts with password protection on; when opening, the checkbox is
            // hidden, so the password box stays enabled and its text is always used.
            if (newProject)
            {
                this.Text = "New Project File";
                cbUsePass.Checked = true;
                btnBrowseFile.Text = "New...";
                lbBrowse.Text = "Please create a new project file";
            }
            else
            {
                this.Text = "Open Project File";
                cbUsePass.Visible = false;
            }
            // The path box is read-only and disabled, so after this the path changes only through
            // the browse button.
            tbProjectFile.Text = projFile;
            tbPassword.Text = pass;

            idleHandler = new EventHandler(Enabler);
            Application.Idle += idleHandler;

        }
        /// <summary>
        /// Runs on every idle pass, so OK tracks the fields without change events. For example, a
        /// new project with a path, the box checked and an empty password leaves OK disabled.
        /// </summary>
        private void Enabler(object sender, EventArgs e)
        {
            if (tbProjectFile.Text == string.Empty)
            {
                btnOK.Enabled = false;
                return;
            }
            else
            {
                btnOK.Enabled = true;
            }

            if (newProject && cbUsePass.Checked)  {
                if (tbPassword.Text == string.Empty)  {
                    btnOK.Enabled = false;
                    return;
                }
            }
            btnOK.Enabled = true;
        }

        public void InitProject()
        {
            

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
         
            // Add default extensions
            ProjectFullPath = tbProjectFile.Text;

            // For example "C:\work\plan" has no extension and becomes "C:\work\plan" plus
            // ai.ProjectFilterExt, while "plan.xyz" is kept as is.
            string ext = Path.GetExtension(ProjectFullPath);
            if (string.IsNullOrEmpty(ext)) {
                ProjectFullPath += ai.ProjectFilterExt;
            }
            // An unchecked box on a new project yields an empty password, even if text was typed
            // earlier.
            if (newProject)  {
                if (cbUsePass.Checked) ProjectPassword = tbPassword.Text;
                else ProjectPassword = "";
            }
            if (!newProject)   {
                ProjectPassword = tbPassword.Text;
            }

            // Setting None overrides the Cancel result that the button assigns before this handler
            // runs, so a rejected path or password keeps the dialog open for another try.
            if (!ips.CheckPassword(ProjectFullPath, ProjectPassword)) {
                this.DialogResult  = DialogResult.None;
            }
            else {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        public static DialogResult Show(Form parent,
            IProjectService ips,
            AppInfo ai,
            IConnectionService conservice,
            IMessageService ims,
            bool initproject,
            string pFile, 
            string pass) {

            DialogResult dr = DialogResult.None;

            // The using block disposes the dialog once ShowDialog returns; the result is copied to
            // dr first.
            using (ProjectSetupDialog dia = new ProjectSetupDialog(parent, ips, 
                ai, conservice, ims, !initproject, pFile, pass)) {

                if (initproject) {
                    dia.InitProject();
                }
            
                dr = dia.ShowDialog(parent);
            }

            return dr;
           
        }

        /// <summary>
        /// A new project uses a save dialog and an existing one an open dialog; an empty result
        /// leaves the current path unchanged.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
		{
            if (newProject) {

                string tmp = GuiUtil.SaveFile(this, ai.ProjectFilterExt, ai.ProjectFilterOpen);
                if (tmp != string.Empty) {
                    tbProjectFile.Text = tmp;
                }
            }
            else {

                string[] filenames = GuiUtil.OpenFile(this, ai.ProjectFilterSave, ai.ProjectFilterExt, false);
                // An empty array or an empty first name means the user chose nothing.
                if (filenames.Length > 0) {
                    if (filenames[0] != string.Empty) {
                        tbProjectFile.Text = filenames[0];
                    }
                }
            }
		}

        private void ProjectSetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without this, the static Application.Idle event would keep a reference to the closed
            // dialog and keep calling Enabler.
            Application.Idle -= idleHandler;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ProjectSetupDialog_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unchecking disables the password box, and btnOK_Click then ignores its text for a new
        /// project.
        /// </summary>
        private void cbUsePass_CheckedChanged(object sender, EventArgs e)
        {
            this.tbPassword.Enabled = this.cbUsePass.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The main table has five rows, where the two 50% rows pad the path and password rows, and
        /// a bottom row holds OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new ButtonX();
            this.btnBrowseFile = new ButtonX();
            this.tbProjectFile = new TextBoxX();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelX2 = new LabelX();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.btnOK = new ButtonX();
            this.tbPassword = new TextBoxX();
            this.labelX1 = new LabelX();
            this.cbUsePass = new CheckBoxX();
            this.lbBrowse = new Label();
            this.label2 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(463, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.AccessibleRole = AccessibleRole.PushButton;
            this.btnBrowseFile.Dock = DockStyle.Fill;
            this.btnBrowseFile.Location = new Point(485, 93);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Size = new Size(64, 24);
            this.btnBrowseFile.TabIndex = 4;
            this.btnBrowseFile.Text = "Browse...";
            this.btnBrowseFile.Click += new EventHandler(this.button2_Click);
            // 
            // tbProjectFile
            // 
            this.tbProjectFile.BackColor = SystemColors.Control;
            this.tbProjectFile.Border.Class = "TextBoxBorder";
            this.tbProjectFile.Border.CornerType = eCornerType.Square;
            this.tbProjectFile.Dock = DockStyle.Fill;
            this.tbProjectFile.Enabled = false;
            this.tbProjectFile.Location = new Point(103, 93);
            this.tbProjectFile.Name = "tbProjectFile";
            this.tbProjectFile.ReadOnly = true;
            this.tbProjectFile.Size = new Size(376, 20);
            this.tbProjectFile.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel1.Controls.Add(this.labelX2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tbProjectFile, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowseFile, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbPassword, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelX1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbUsePass, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbBrowse, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(552, 280);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelX2
            // 
            this.labelX2.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX2.Dock = DockStyle.Fill;
            this.labelX2.Location = new Point(3, 93);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new Size(94, 24);
            this.labelX2.TabIndex = 7;
            this.labelX2.Text = "   Project File:";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 3);
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnOK, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 243);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(546, 34);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.Cancel;
            this.btnOK.Location = new Point(373, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 26);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tbPassword
            // 
            this.tbPassword.BackColor = SystemColors.Window;
            this.tbPassword.Border.Class = "TextBoxBorder";
            this.tbPassword.Border.CornerType = eCornerType.Square;
            this.tbPassword.Dock = DockStyle.Fill;
            this.tbPassword.Location = new Point(103, 123);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new Size(376, 20);
            this.tbPassword.TabIndex = 1;
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX1.Dock = DockStyle.Fill;
            this.labelX1.Location = new Point(3, 123);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new Size(94, 24);
            this.labelX1.TabIndex = 6;
            this.labelX1.Text = "Project Password:";
            // 
            // cbUsePass
            // 
            this.cbUsePass.BackgroundStyle.CornerType = eCornerType.Square;
            this.cbUsePass.Dock = DockStyle.Fill;
            this.cbUsePass.Location = new Point(485, 123);
            this.cbUsePass.Name = "cbUsePass";
            this.cbUsePass.Size = new Size(64, 24);
            this.cbUsePass.Style = eDotNetBarStyle.StyleManagerControlled;
            this.cbUsePass.TabIndex = 8;
            this.cbUsePass.CheckedChanged += new EventHandler(this.cbUsePass_CheckedChanged);
            // 
            // lbBrowse
            // 
            this.lbBrowse.AutoSize = true;
            this.lbBrowse.Dock = DockStyle.Bottom;
            this.lbBrowse.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.lbBrowse.Location = new Point(103, 77);
            this.lbBrowse.Name = "lbBrowse";
            this.lbBrowse.Size = new Size(376, 13);
            this.lbBrowse.TabIndex = 9;
            this.lbBrowse.Text = "Please browse an project file";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Top;
            this.label2.Location = new Point(103, 150);
            this.label2.Name = "label2";
            this.label2.Size = new Size(376, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Protect your project with a password";
            // 
            // ProjectSetupDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(552, 280);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 200);
            this.Name = "ProjectSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Project File";
            this.FormClosing += new FormClosingEventHandler(this.ProjectSetupDialog_FormClosing);
            this.Load += new EventHandler(this.ProjectSetupDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
