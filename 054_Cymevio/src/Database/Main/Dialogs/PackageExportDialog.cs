/*
 * Wizard dialog that writes a chosen set of database tables into a data package file, optionally
 * protected by a password. The constructor fills in a default file path built from the last used
 * directory and lists either the tables passed in or every data schema object of the current
 * database. Finish runs ExportPackage, which checks the path, the table selection, the password
 * and any existing file before starting a PackageExportManager. Its events then advance a
 * ProgressBarDialog through the shared pbar field. The dialog passes itself to that progress
 * dialog as the IProgressService, and its Cancel stops the current manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Utility.Controls;
using Cymevio.Database.Enterprise;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;
using Cymevio.Database.Shared.Win;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Exports the selected tables into a data package file.
    /// </summary>
    public class PackageExportDialog : Form, IProgressService
    {
        /// <summary>
        /// Used both for the default file name in InitSettings and as the default extension of the
        /// save dialog.
        /// </summary>
        private readonly string fileExtension = "datapack";
        private readonly EventHandler idleHandler;

        private readonly DatabaseProvider provider;
        private readonly IMessageService ims;

        private bool populateAll = true;
        private readonly DbObjectCollection<DbObject> tableList = new DbObjectCollection<DbObject>();
        private readonly ImageList imgList = new ImageList();
        private readonly PackageExportSettings settings;
        /// <summary>
        /// Created in ExportPackage and read by both export event handlers, so it must exist before
        /// the manager starts raising events.
        /// </summary>
        private ProgressBarDialog pbar;
        private string dbName = string.Empty;
        private string filePath = string.Empty;
        private string password = "";
        /// <summary>
        /// Replaced on every export; stays null until the first export, so Cancel has a manager to
        /// call only after DoWork has run.
        /// </summary>
        private PackageExportManager exportManager;

        private IContainer components;
        private Panel panelEx1;
        private TextBoxX tbFileName;
        private ButtonX btnBrowse;
        private Label label1;
        private TextBox tbPassword;
        private CheckBox cboxUsePassword;
        private GroupBox groupBox1;
        private Wizard wizard1;
        private WizardPage wizardPage1;
        private WizardPage wizardPage2;
        private GroupBox groupBox2;
        private ImageList imageList1;
        private DataSourceListView listViewTables;

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public PackageExportDialog(IMessageService ims, DatabaseProvider dialect, DbObjectCollection<DbObject> tableList, PackageExportSettings settings)
        {
            InitializeComponent();

            this.ims = ims;
            this.provider = dialect;
            this.settings = settings;
            tbPassword.Enabled = false;
            // Read before InitSettings, which uses the database name to build the default file
            // name.
            dbName = provider.CurrentDatabase.Name;
            this.tableList = tableList;
            this.imgList.Images.Add(Images.table16);
            this.imgList.Images.Add(Images.view16);
            this.imgList.Images.Add( Images.Document_16);
            InitSettings(dbName);
            InitTables();
            idleHandler = Enabler;
            // Application.Idle is a static event, so the form stays referenced until FormClosing
            // removes this handler.
            Application.Idle += idleHandler;
        }

        /// <summary>
        /// Stes up the default input path and file.
        /// </summary>
        private void InitSettings(string dbName)
        {
            // Combines the saved LastUsedPath with the database name, the "DataPackage" text and
            // the extension to build the file path shown to the user.
            tbFileName.Text = FileUtility.GetFilePath(settings.LastUsedPath, dbName, "DataPackage", fileExtension);
        }

        private void Enabler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the dialog is closing unhook the idle handler.
        /// </summary>
        private void ScriptExportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Removes the handler added in the constructor, using the same delegate instance so
            // the removal matches.
            Application.Idle -= idleHandler;
        }

        /// <summary>
        /// Set settings
        /// </summary>
        public void SetSettings()
        {
            // An empty file box leaves LastUsedPath unchanged. Otherwise only the directory is
            // kept, so "C:\out\shop.datapack" stores "C:\out".
            if (tbFileName.Text.Length > 0)
            {
                settings.LastUsedPath = Path.GetDirectoryName(tbFileName.Text);
            }
        }



        /// <summary>
        /// Export the checked tables to the package file selected in the dialog.
        /// </summary>
        private void ExportPackage()
        {
            // The checks run in this order: path, selection, password, then overwrite. Each
            // failure shows a message and returns before anything is written.
            filePath = tbFileName.Text;
            if (filePath.Length == 0)
            {
                MessageBoxEx.Show("Please browse a data package file to export data.");
                return;
            }

            if (!listViewTables.CheckedItems)
            {
                ims.ShowWarningDialog("Please select a table to export data.");
                return;
            }

            var list = listViewTables.GetCheckDbObjects();

            dbName = provider.CurrentDatabase.Name;
            filePath = tbFileName.Text;

            if (cboxUsePassword.Checked)
            {
                password = tbPassword.Text;
                if (password == string.Empty)
                {
                    ims.ShowWarningDialog("Password field could not be empty!");
                    return;
                }
            }
            else
            {
                password = string.Empty;
            }

            // If the user declines the overwrite, or File.Delete throws (for example when the file
            // is locked), the export stops and the old file stays in place.
            if (File.Exists(filePath))
            {
                if (ims.ShowQuestionDialog("The file already exists. Overwrite file " + filePath + "?") == NMessageBoxResult.No)
                {
                    return;
                }

                try
                {
                    File.Delete(filePath);
                }
                catch (Exception e)
                {
                    ims.ShowErrorDialog(e);
                    return;
                }
            }

            // The progress dialog is created before DoWork so the event handlers can step it. It
            // is shown modally afterwards with this form as owner.
            pbar = new ProgressBarDialog("Exporting data...", this);
            DoWork(dbName, list);
            pbar.ShowDialog(this);
        }

        private void DoWork(string dbName, List<DbObject> list)
        {

            // Detaches this form from the previous manager so a second export does not leave the
            // old one updating the progress dialog.
            if (exportManager != null)
            {
                exportManager.OnEvent -= exportManager_OnEvent;
            }
            exportManager = new PackageExportManager();

            // Removing a handler that is not attached does nothing, so this -= then += pattern
            // leaves exactly one subscription per handler on the new manager.
            exportManager.OnEvent -= exportManager_OnEvent;
            exportManager.OnEIEventFinished -= ExportManager_OnEIEventFinished;
            exportManager.OnEvent += exportManager_OnEvent;
            exportManager.OnEIEventFinished += ExportManager_OnEIEventFinished;

            exportManager.ExportData(provider, filePath,dbName, list, password);
        }

        private void ExportManager_OnEIEventFinished(object sender, string msg)
        {
            // Fills the bar to 100 with the manager's message and then enables the progress
            // dialog's buttons, as the completed status does.
            pbar.StepContinue(100, msg);
            if (pbar != null)
            {
                pbar.EnableButtons(true, false);
            }
        }

        private void exportManager_OnEvent(object sender, int step, string msg, BaseIEManager.Status status)
         {
            // Only IN_PROGRESS passes the manager's own step value through. Started sets the bar
            // to a fixed 5. Completed, Failed and Inconsistent set it to 100 and call
            // EnableButtons. Any other status is ignored.
            if (status == BaseIEManager.Status.IN_PROGRESS)
            {
                pbar.Step(step, msg);
            }
            else if(status == BaseIEManager.Status.COMPLETED)
            {
                pbar.Step(100, "Package export has been finished");
                pbar.EnableButtons(true, false);
            }
            else if(status == BaseIEManager.Status.Started)
            {
                pbar.Step(5, "Exporting data has been started...");
            }
            else if(status == BaseIEManager.Status.Failed || status == BaseIEManager.Status.Inconsistent)
            {
                // Failures also end at 100, so the bar alone does not show the difference; the
                // "Error:" prefix on the message does.
                pbar.Step(100, "Error:" + msg);
                pbar.EnableButtons(true, false);
            }
        }

        /// <summary>
        /// If table level init with table else with the collection and go though and 
        /// populate the entire tablelist.
        /// </summary>
        private void InitTables()
        {
            Cursor.Current = Cursors.WaitCursor;

            // A null or empty collection means nothing was preselected. In that case every object
            // type from GetDataSchemaObjects is listed from the current database.
            if (tableList == null || tableList.Count == 0)
            {
                var list = provider.GetDataSchemaObjects();
                foreach (DbObjectType o in list)
                {
                    listViewTables.PopulateItems(provider.CurrentDatabase[o]);
                }
            }
            else
            {
                listViewTables.PopulateItems(tableList);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Part of IProgressService; it relies on DoWork having already created exportManager.
        /// </summary>
        public void Cancel()
        {
            exportManager.CancelExport();
        }

        #region EventHandlers

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void brnExport_Click(object sender, EventArgs e)
        {
            ExportPackage();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // A null or empty result leaves the current path in the text box unchanged.
            var file = GuiUtil.SaveFile(this, fileExtension, "Data Package File (*.datapack)|*.datapack|All files (*.*)|*.*");
            if (!string.IsNullOrEmpty(file))
            {
                tbFileName.Text = file;
            }
        }


        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // The wizard's Finish button and the export button share the same validation and
            // export path.
            ExportPackage();
        }



        private void cboxUsePassword_CheckedChanged(object sender, EventArgs e)
        {
            // The password box is editable only while the checkbox is ticked. ExportPackage also
            // ignores its text when the box is unticked.
            tbPassword.Enabled = cboxUsePassword.Checked;
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two wizard pages. The first holds the file path and password groups, the second
        /// holds the checkable table list. It also wires the checkbox, browse, Finish and
        /// FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PackageExportDialog));
            this.imageList1 = new ImageList(this.components);
            this.panelEx1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.tbPassword = new TextBox();
            this.label1 = new Label();
            this.cboxUsePassword = new CheckBox();
            this.tbFileName = new TextBoxX();
            this.btnBrowse = new ButtonX();
            this.wizard1 = new Wizard();
            this.wizardPage1 = new WizardPage();
            this.groupBox2 = new GroupBox();
            this.wizardPage2 = new WizardPage();
            this.listViewTables = new DataSourceListView();
            this.groupBox1.SuspendLayout();
            this.wizard1.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "table16.gif");
            this.imageList1.Images.SetKeyName(1, "view16.gif");
            this.imageList1.Images.SetKeyName(2, "procedure16.gif");
            // 
            // panelEx1
            // 
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbPassword);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboxUsePassword);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbPassword
            // 
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboxUsePassword
            // 
            resources.ApplyResources(this.cboxUsePassword, "cboxUsePassword");
            this.cboxUsePassword.Name = "cboxUsePassword";
            this.cboxUsePassword.UseVisualStyleBackColor = true;
            this.cboxUsePassword.CheckedChanged += new EventHandler(this.cboxUsePassword_CheckedChanged);
            // 
            // tbFileName
            // 
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.BackColor = Color.White;
            this.tbFileName.Border.Class = "TextBoxBorder";
            this.tbFileName.Border.CornerType = eCornerType.Square;
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.WatermarkColor = SystemColors.GradientActiveCaption;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // wizard1
            // 
            this.wizard1.BackColor = SystemColors.Control;
            resources.ApplyResources(this.wizard1, "wizard1");
            this.wizard1.Cursor = Cursors.Default;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FinishButtonWidth = 85;
            this.wizard1.FooterStyle.BackColor = SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.CornerType = eCornerType.Square;
            this.wizard1.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.wizard1.ForeColor = SystemColors.ControlText;
            this.wizard1.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.wizard1.HeaderDescriptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.wizard1.HeaderDescriptionIndent = 16;
            this.wizard1.HeaderHeight = 40;
            this.wizard1.HeaderImageVisible = false;
            this.wizard1.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.CornerType = eCornerType.Square;
            this.wizard1.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.wizard1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.wizard1.Name = "wizard1";
            this.wizard1.WizardPages.AddRange(new WizardPage[] {
            this.wizardPage1,
            this.wizardPage2});
            this.wizard1.FinishButtonClick += new CancelEventHandler(this.wizard1_FinishButtonClick);
            // 
            // wizardPage1
            // 
            resources.ApplyResources(this.wizardPage1, "wizardPage1");
            this.wizardPage1.AntiAlias = false;
            this.wizardPage1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.wizardPage1.Controls.Add(this.groupBox2);
            this.wizardPage1.Controls.Add(this.groupBox1);
            this.wizardPage1.HelpButtonVisible = eWizardButtonState.False;
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Style.CornerType = eCornerType.Square;
            this.wizardPage1.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPage1.StyleMouseOver.CornerType = eCornerType.Square;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnBrowse);
            this.groupBox2.Controls.Add(this.tbFileName);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // wizardPage2
            // 
            resources.ApplyResources(this.wizardPage2, "wizardPage2");
            this.wizardPage2.AntiAlias = false;
            this.wizardPage2.CancelButtonVisible = eWizardButtonState.True;
            this.wizardPage2.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.wizardPage2.Controls.Add(this.listViewTables);
            this.wizardPage2.HelpButtonVisible = eWizardButtonState.False;
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Style.CornerType = eCornerType.Square;
            this.wizardPage2.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPage2.StyleMouseOver.CornerType = eCornerType.Square;
            // 
            // listViewTables
            // 
            resources.ApplyResources(this.listViewTables, "listViewTables");
            this.listViewTables.MultipleCheck = true;
            this.listViewTables.Name = "listViewTables";
            // 
            // PackageExportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.wizard1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PackageExportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.ScriptExportDialog_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.wizard1.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.wizardPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
