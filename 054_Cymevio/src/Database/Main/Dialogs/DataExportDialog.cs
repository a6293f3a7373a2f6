/*
 * A modal WinForms dialog that exports either a DataTable or an arbitrary object to a file the
 * user picks, using format settings from an embedded DataExportControl. The static Show overloads
 * create the dialog, set the data and the DbBaseData name, call Init and show it modally, then
 * dispose it. Pressing Export checks the target path, copies the control's options into
 * expOptions, gets an export manager, subscribes to its progress and finished events, starts the
 * export and shows a progress dialog. The finished handler closes that progress dialog and reports
 * the result. The manager is disposed when the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Shared.Win.Export;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Controls;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;
using Cymevio.Common.Framework.Dialogs;

namespace Cymevio.Database.Main.Dialogs
{
    public class DataExportDialog : Office2007Form
    {
        private IMessageService ims;
        private DatabaseProvider provider;
        /// <summary>
        /// Init reads Name from this, so it must be assigned before Init is called.
        /// </summary>
        public DbBaseData tableName;
        public string filePath = string.Empty;
        /// <summary>
        /// Init passes this to the export control, so it only takes effect if set before Init.
        /// </summary>
        public bool AllowAllOptions = true; 
        private DataExportOptions expOptions = new DataExportOptions();
        /// <summary>
        /// Each Show path sets only one of these two. A non-null DataTable decides which export
        /// manager is requested.
        /// </summary>
        private DataTable dataToExport = null;
        private Object objectDataToExport = null;
        private ProgressBarDialog pbar = null;
        private DataExportManager exportManager = null;

        private IContainer components = null;
        private ButtonX btnExport;
        private ButtonX btnBrowseFile;
        private GroupBox groupBox1;
        private ButtonX btnCancel;
        private TextBoxX tbFileName;
        private DataExportControl dataExportControl;
        private LineSperator lineSperator1;
        
        public DataExportDialog(DatabaseProvider provider, IMessageService ims)
        {
            this.InitializeComponent();
            this.dataExportControl.exportDialog = this;
            this.ims = ims;
            this.provider = provider;
        }

        /// <summary>
        /// Builds the default desktop file name from tableName.Name. For example, an empty Name
        /// gives a name built from "Export" and ".xml", while "Orders" gives one built from
        /// "Orders" and ".xml". The control receives the same name before it is initialised.
        /// </summary>
        public void Init(DatabaseProvider provider)
        {
         
            this.Text = this.Text + ":" + this.tableName; 
            string fileName = this.tableName.Name == "" ? FileUtility.GetDesktopFileName("Export", ".xml") : (FileUtility.GetDesktopFileName(this.tableName.Name, ".xml")); 
            this.tbFileName.Text = fileName;
            this.dataExportControl.fileName = fileName;
            this.dataExportControl.Init(provider, AllowAllOptions, true);
        }

        /// <summary>
        /// Wraps the plain table name in a new DbBaseData and forwards it to the DbBaseData
        /// overload.
        /// </summary>
        public static void Show(DatabaseProvider provider, DataTable table, string tableName, IMessageService ims)
        {
            DbBaseData data = new DbBaseData();
            data.Name = tableName; 
            Show(provider, table, data, ims); 
        }

        public static void Show(DatabaseProvider provider, DataTable table, DbBaseData tableName, IMessageService ims)
        {
            using (DataExportDialog dlg = new DataExportDialog(provider, ims))
            {
                dlg.dataToExport = table;
                dlg.tableName = tableName;                
                dlg.Init(provider);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Forwards with allowAllOptions set to true.
        /// </summary>
        public static void Show(DatabaseProvider provider , IMessageService ims, Object data, DbBaseData name)
        {
            Show(provider, ims, data, name, true); 
        }

        public static void Show(DatabaseProvider provider, IMessageService ims, Object data, string name, bool allowAllOptions)
        {
            DbBaseData objName = new DbBaseData();
            objName.Name = name;
            Show(provider, ims, data, objName, allowAllOptions); 
        }

        public static void Show(DatabaseProvider provider, IMessageService ims, Object data, DbBaseData name, bool allowAllOptions)
        {      
            using (DataExportDialog dlg = new DataExportDialog(provider, ims))
            {
                dlg.AllowAllOptions = allowAllOptions; 
                dlg.objectDataToExport = data;
                dlg.tableName = name;
                dlg.Init(provider);
                dlg.ShowDialog();
            }
        }
        /// <summary>
        /// Rejects an empty path, asks before overwriting, then builds the options and starts the
        /// export.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            filePath = this.tbFileName.Text;
            if(filePath.Length == 0)
            {
                ims.ShowWarningDialog("Please browse a file to export data.");
                return;
            }
            // When the typed path does not exist, the "_1" variant is checked instead. For
            // example, "C:\out\data.csv" becomes "C:\out\data_1.csv", and the overwrite prompt
            // appears if that file exists.
            string existingPath = filePath;
            if (!System.IO.File.Exists(existingPath))
            {
                string extension = System.IO.Path.GetExtension(existingPath);
                if (!string.IsNullOrEmpty(extension))
                    existingPath = existingPath.Replace(extension, "_1" + extension);
            }
            if(System.IO.File.Exists(existingPath))
            {
                DialogResult res = ims.ShowQuestionDialog("The file already exists. Overwrite file: " + filePath + "?"); 
                if(res == DialogResult.No)
                {
                    return;
                }
            }
            this.dataExportControl.GetSeperator();
       
            // Fills expOptions from the control's settings first. The following lines then
            // override the target path and the data fields.
            this.dataExportControl.GetExportOptions(ref expOptions);
            expOptions.TableData = tableName;
            expOptions.folderPath = "";
            expOptions.FilePath = filePath;
            expOptions.MultipleExport = false;
            expOptions.DataToExport = dataToExport;
            expOptions.ObjectDataToExport = objectDataToExport;
            // Detaches the handlers from a manager left by an earlier click, so it cannot keep
            // calling into this dialog.
            if (exportManager != null)
            {
                exportManager.OnExportEvent -= dem_OnExportEvent;
                exportManager.OnExportFinishedEvent -= dem_OnExportFinishedEvent;
            }
            bool passIn = dataToExport != null;
            exportManager = ExportManagerService.GetExportManager(provider, passIn);
            exportManager.OnExportEvent += dem_OnExportEvent;
            exportManager.OnExportFinishedEvent += dem_OnExportFinishedEvent;
            
            // The cast requires the export manager to also implement IProgressService, or it
            // throws InvalidCastException.
            pbar = new ProgressBarDialog("Data Export", (IProgressService)exportManager);
            pbar.Step(0, "Exporting data...");
            exportManager.ExportData(provider, expOptions);
            pbar.ShowDialog(this);
        }

        /// <summary>
        /// Closes the progress dialog and shows either the exception or the message. If the option
        /// is set, it then opens the exported file, using the same "_1" fallback as the overwrite
        /// check.
        /// </summary>
        void dem_OnExportFinishedEvent(object source, string msg, Exception exp)
        {
            if (this.pbar != null)
                this.pbar.CloseDialog();
            if (exp != null)
            {
                ims.ShowErrorDialog(exp); 
            }
            else
            {
                ims.ShowInfoDialog(msg); 
            }
            if (expOptions.OpenFileAfterExport)
            {
                try
                {
                    string filePath = expOptions.FilePath; 
                    if (!System.IO.File.Exists(expOptions.FilePath))
                    {
                        string extension = System.IO.Path.GetExtension(filePath);
                        filePath = filePath.Replace(extension, "_1" + extension); 
                    }
                    // Process.Start opens the file with the application the shell associates with
                    // its extension. Any failure is shown by the catch below.
                    if(System.IO.File.Exists(filePath))
                        System.Diagnostics.Process.Start(filePath);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex.Message + " " + expOptions.FilePath);
                }
            }
        }

        /// <summary>
        /// pbar is created before ExportData is called, so progress reports after that point have a
        /// dialog to update.
        /// </summary>
        void dem_OnExportEvent(object source, int step, string msg)
        {
            pbar.StepContinue(step, msg);
        }

        /// <summary>
        /// Offers the supported formats with ".xml" as the default. It keeps the text box and the
        /// export control's fileName in step.
        /// </summary>
        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            string filePath = GuiUtil.SaveFile(this, ".xml", "XML (*.xml)|*.xml|HTML (*.html)|*.html |CSV (*.csv)|*.csv|Excel (*.xls)|*.xls|Excel 2007 (*.xlsx)|*.xlsx|Excel XML (*.xls)|*.xls|PDF (*.pdf)|*.pdf|XPS (*.xps) |*.xps|Word 2007 (*.docx)|*.docx|Open Office Writer (*.odt) |*.odt|Open Office Calc (*.odc) |*.odc|RTF(*.rtf)|*.rtf|dBase(*.dbf)|*.dbf|PNG(*.png)|*.png|JSON(*.json)|*.json");
            this.tbFileName.Text = filePath;
            this.dataExportControl.fileName = filePath; 
        }

        /// <summary>
        /// Updates only the text box, not the export control's fileName.
        /// </summary>
        public void UpdateFileName(string fileName)
        {
            this.tbFileName.Text = fileName;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disposes the manager and clears the field when the dialog closes.
        /// </summary>
        private void DataExportDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (exportManager != null)
            {
                exportManager.Dispose();
                exportManager = null;
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: sizes, positions and texts come from the form's resources, and
        /// the button and closing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataExportDialog));
            this.btnExport = new ButtonX();
            this.btnBrowseFile = new ButtonX();
            this.groupBox1 = new GroupBox();
            this.tbFileName = new TextBoxX();
            this.btnCancel = new ButtonX();
            this.dataExportControl = new DataExportControl();
            this.lineSperator1 = new LineSperator();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnBrowseFile, "btnBrowseFile");
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Click += new EventHandler(this.btnBrowseFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbFileName);
            this.groupBox1.Controls.Add(this.btnBrowseFile);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbFileName
            // 
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.BackColor = Color.White;
            this.tbFileName.Border.Class = "TextBoxBorder";
            this.tbFileName.Name = "tbFileName";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // dataExportControl
            // 
            resources.ApplyResources(this.dataExportControl, "dataExportControl");
            this.dataExportControl.Name = "dataExportControl";
            // 
            // lineSperator1
            // 
            resources.ApplyResources(this.lineSperator1, "lineSperator1");
            this.lineSperator1.MaximumSize = new Size(2000, 2);
            this.lineSperator1.MinimumSize = new Size(0, 2);
            this.lineSperator1.Name = "lineSperator1";
            // 
            // DataExportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lineSperator1);
            this.Controls.Add(this.dataExportControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataExportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.FormClosing += new FormClosingEventHandler(this.DataExportDialog_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
