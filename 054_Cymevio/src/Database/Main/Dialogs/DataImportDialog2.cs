/*
 * A three-page wizard dialog that imports data from a chosen source database into the target
 * provider given to the constructor. On page one the user picks a source, either through the
 * connection setup window or by opening a file, and SetConnectionInfo stores it in connectionData
 * and shows its name. Next on that page requires a source, then a DatabaseManager connects to it
 * and its event fills dataSourceControl1 with the source objects. Finish moves to the log page and
 * DoImportData runs a DataImportManager over the checked objects, whose events update logControl1.
 * Cancel depends on importManager, which is only assigned once DoImportData has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Common;
using Cymevio.Common.Controls.Database;
using Cymevio.Common.Gui;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.IO;
using Cymevio.Database.Enterprise;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Shared.Win.Controls;
using System.ComponentModel;
using System.Windows;
using System.Drawing;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Main.Dialogs
{
    public class DataImportDialog2 : System.Windows.Forms.Form, IProgressService
    {
        #region Private Variables

        /// <summary>
        /// File dialog filter for btnOpenDbFile_Click: each display text and its patterns are
        /// separated by '|', and the last pair matches any file.
        /// </summary>
        private const string filterFileDB = "MS Access (*.accdb;*.accde)|*.accdb;*.accde|" +
                                "MS Access 2003 (*.mdb;*.mde)|*.mdb;*.mde|" +
                                "SQLite (*.db3;*.db;*.sqlite)|*db3;*.sqlite;*.db|" +
                                "EffiProz (*.properties)|*.properties|" +
                                "FoxPro Database (*.dbc)|*.dbc|" +
                                "dBASE File (*.dbf;*.dbase)|*.dbf;*.dbase|" +
                                "CSV File (*.csv)|*.csv|" +
                                "ESRI ShapeFile (*.shp)|*.shp|" +
                                "XML-XSD File (*.xml;*.xsd) |*.xml;*.xsd|" +
                                "MS Excel File (*.xlsx;*.xls;*.xlsb;*.xlsm)|*.xlsx;*.xls;*.xlsb;*.xlsm|All Files(*) |*.*";

        /// <summary>
        /// Starts as null, and SetConnectionInfo replaces it as a whole whenever
        /// a source is picked.
        /// </summary>
        private  ConnectionData connectionData = null;
        /// <summary>
        /// Replaced with a new instance on each page-one Next; dbManager_OnEvent reads TableList
        /// from whichever instance is current.
        /// </summary>
        private DatabaseManager dbManager;
        private string dbName = string.Empty;
        /// <summary>
        /// Stays null until Finish runs DoImportData; each run assigns a new manager.
        /// </summary>
        private DataImportManager importManager = null;
        /// <summary>
        /// Starts equal to the designer value of tbErrorLimit and is overwritten from that control
        /// at import time before being passed to ImportData.
        /// </summary>
        private int errorLimit = 1000;
        private IMessageService ims;
        private IProgressBarService ips;
        /// <summary>
        /// Temp file name created once in Init, so every import run from this dialog instance is
        /// logged to the same file.
        /// </summary>
        private string logFile = string.Empty;
        /// <summary>
        /// Incremented each time page one's Next passes the connection check.
        /// </summary>
        private int pageNo = 1;
        private readonly string password = "";
        /// <summary>
        /// Destination of the import, fixed at construction and passed as the target to ImportData.
        /// </summary>
        private DatabaseProvider targetProvider;
        private string tableName = string.Empty;
        /// <summary>
        /// Handed to ConnectionSetupFormWpf, so it must be set before the add-source button is
        /// used.
        /// </summary>
        public string ProjectDirPath= string.Empty;

        #endregion

        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage wizardPage1;
        private DevComponents.DotNetBar.WizardPage wizardPage2;
        private DevComponents.DotNetBar.ButtonX btnOpenDbFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private DevComponents.Editors.IntegerInput tbErrorLimit;
        private System.Windows.Forms.Label lbSourceHost;
        private DevComponents.DotNetBar.ButtonX btnAddSourceDb;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ImageList imageList1;
        private DevComponents.DotNetBar.WizardPage wizardPage3;
        private DataSourceControl dataSourceControl1;
        private LogControl logControl1;
        private Label lbConnStr;
        private Label label3;
        private System.ComponentModel.IContainer components;

        public DataImportDialog2(DatabaseProvider provider, IMessageService ims, IProgressBarService ips)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Init(provider, string.Empty, ims, ips);
        }

        public DataImportDialog2(DatabaseProvider provider, string filePathAsConnStr, IMessageService ims, IProgressBarService ips)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Init(provider, string.Empty, ims, ips);
        }

        public void Cancel()
        {
            // Forwards to the manager created by the most recent DoImportData call.
            importManager.CancelImport();
        }
                

        /// <summary>
        /// Shared setup for both constructors: stores the services and target, then creates the log
        /// file name used later by DataImportManager.
        /// </summary>
        private void Init(DatabaseProvider provider, string filePathAsConnStr, IMessageService ims, IProgressBarService ips)
        {
            this.ips = ips;
            this.targetProvider = provider;
            this.ims = ims;

            SetConnection(filePathAsConnStr);
            
            logFile = FileUtility.GetTempFileName("DataImportLog", ".txt");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {          
        }       

        private void DoImportData()
        {
            try
            {
                // Stops before any manager is created when nothing is checked in the source list.
                if (!dataSourceControl1.CheckedItems)
                {
                    ims.ShowErrorDialog("Please assign at least one source and target database object.");
                    return;
                }

                // Each checked object maps to itself, so source and target object are the same; a
                // duplicate key would make Dictionary.Add throw, which the catch below reports.
                Dictionary<DbObject, DbObject> tbList = new Dictionary<DbObject, DbObject>();
                foreach (DbObject obj in dataSourceControl1.GetCheckedItems())
                {
                    tbList.Add(obj, obj);
                }
                
                // Read at import time so edits to the input after page one are honoured.
                errorLimit = tbErrorLimit.Value;
                importManager = new DataImportManager(logFile);
                // The handler is attached before ImportData so the ActionStarting and Complete
                // events reach the log.
                importManager.OnEvent += new BaseIEManager.DataEventHandler(importManager_OnEvent);


                importManager.ImportData(targetProvider, connectionData, tbList, password, errorLimit);                
            }
            catch (Exception ex)
            {
                // Any failure while building the list or running the import ends in an error
                // dialog instead of escaping the wizard.
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Updating, ActionNotSupported and Failed pass the manager's step and message straight to
        /// the log; ActionStarting and Complete use fixed values 10 and 100 with fixed text; any
        /// other status is ignored.
        /// </summary>
        private void importManager_OnEvent(object sender, int step, string msg, BaseIEManager.Status status)
        {
            if (status == BaseIEManager.Status.Updating)
                logControl1.Status(step, msg);

            else if (status == BaseIEManager.Status.Complete)
            {
                logControl1.Status(100, "Data import has been finished.");
            }
            else if (status == BaseIEManager.Status.ActionStarting)
                logControl1.Status(10, "Data import has been started...");

            else if (status == BaseIEManager.Status.ActionNotSupported ||
                status == BaseIEManager.Status.Failed)
                logControl1.Status(step, msg);
        }      

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void lvDatabases_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
        }

        private void GetTargetTableList()
        {
        }      

        private void lvTables_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
        }

        private void DataImportDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        private void btnLogFileBrowse_Click(object sender, System.EventArgs e)
        {
        }


        private void btnMergeSelection_Click(object sender, System.EventArgs e)
        {
        }

        private void btnRemoveAll_Click(object sender, System.EventArgs e)
        {
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
        }	

        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // Navigating first shows the log page before DoImportData starts, so its status lines
            // land on a visible page.
            wizard1.NavigateNext();
            DoImportData();

        }

        private void wizard1_CancelButtonClick(object sender, CancelEventArgs e)
        {
            Close();
        }

        private void btnAddCon_Click(object sender, EventArgs e)
        {
            // A local instance shadows the field, so the current source is replaced only when the
            // setup window confirms; cancelling keeps the previous choice.
            ConnectionData connectionData = new ConnectionData();
            if (AddConnection(connectionData))
            {
                SetConnectionInfo(connectionData);
            }
        }

        private void SetConnectionInfo(ConnectionData connectionData)
        {
            this.connectionData = connectionData;
            // Falls back to HostName when the connection has an empty name, e.g. a connection
            // defined only by host.
            if (connectionData.ConnectionName != string.Empty)
                lbConnStr.Text = connectionData.ConnectionName;
            else
                lbConnStr.Text = connectionData.HostName;
        }

        private bool AddConnection(ConnectionData connectionData)
        {
            ConnectionSetupFormWpf f = new ConnectionSetupFormWpf(this, null, ProjectDirPath,false);
            f.EditData(connectionData, 0);
            f.ShowDialog();
            // DialogResult from the WPF window is a nullable bool, so both false and null count as
            // not confirmed.
            if (f.DialogResult == true)
                return true;

            return false;
        }

        private void wizardPage1_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Cancelling the event keeps the wizard on page one until a source has been set.
            if (connectionData == null)
            {
                ims.ShowErrorDialog("Please add a datasource connection.");
                e.Cancel = true;
                return;
            }
            pageNo++;
            GetSourceObjectList();
            GetTargetTableList();
        }

        private void GetSourceObjectList()
        {
            // The progress window opened here is stopped in dbManager_OnEvent when the manager
            // reports Error or Finished.
            ips.Show(null, "Info", "Retrieving information...", null);
            
            // A fresh manager per Next means the object list always comes from the current
            // connectionData.
            dbManager = new DatabaseManager();
            dbManager.OnEvent -= new DatabaseManager.DataEventHandler(dbManager_OnEvent);
            dbManager.OnEvent += new DatabaseManager.DataEventHandler(dbManager_OnEvent);
            // Results are not returned here; they arrive through dbManager_OnEvent, and the 50
            // step below is set after this call returns.
            dbManager.ConnectToDatasource(connectionData.ConnectionString, connectionData.ProviderType);
            ips.StatusInfo(50, "Retrieving information...");
           
        }

        /// <summary>
        /// Both Error and Finished close the progress window at 100 with the manager's message;
        /// Finished then loads TableList into the source list when it is not null, and Error also
        /// shows the message in a dialog.
        /// </summary>
        private void dbManager_OnEvent(object sender, int step, string msg, Shared.Status status)
        {
            if (status == Shared.Status.Error ||
                status == Shared.Status.Finished)
            {
                ips.StatusInfo(100, msg);
                ips.Stop();
            }

            if (status == Shared.Status.Finished)
            {
                if (dbManager.TableList != null)
                {
                    dataSourceControl1.PopulateDbObjects(dbManager.TableList);
                }
            }
            else if (status == Shared.Status.Error)
            {
                ims.ShowErrorDialog(msg);
            }

        }

        private void btnOpenDbFile_Click(object sender, EventArgs e)
        {
            // Single selection is requested, and the loop below uses only the first path before
            // breaking.
            string[] selectedFile = GuiUtil.OpenFile(this,filterFileDB,".mdb",false);
                
            foreach (string targetConStr in selectedFile)
            {
                // The provider is created from the file path only to learn its ProviderType; the
                // connection string comes from ProviderFactory and the name is the path, so the
                // label shows the file path.
                DatabaseProvider sourceProvider = ProviderFactory.CreateProvider(targetConStr);
                ConnectionData connectionData = new ConnectionData();
                connectionData.ConnectionString = ProviderFactory.GetConnectionString(targetConStr);
                connectionData.ConnectionName = targetConStr;
                connectionData.ProviderType = sourceProvider.ProviderType;
                SetConnectionInfo(connectionData);
                // Appends rather than replaces, so opening several files in turn accumulates text
                // in this label.
                lbSourceHost.Text += connectionData.DefaultDatabase;

                break;
            }
        }

        public void SetConnection(string connStr)
        {
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true; the base call runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataImportDialog2));
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizardPage1 = new DevComponents.DotNetBar.WizardPage();
            this.lbConnStr = new System.Windows.Forms.Label();
            this.btnOpenDbFile = new DevComponents.DotNetBar.ButtonX();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAddSourceDb = new DevComponents.DotNetBar.ButtonX();
            this.lbSourceHost = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbErrorLimit = new DevComponents.Editors.IntegerInput();
            this.wizardPage2 = new DevComponents.DotNetBar.WizardPage();
            this.dataSourceControl1 = new Cymevio.Database.Shared.Win.Controls.DataSourceControl();
            this.wizardPage3 = new DevComponents.DotNetBar.WizardPage();
            this.logControl1 = new Cymevio.Database.Shared.Win.Controls.LogControl();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.wizard1.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbErrorLimit)).BeginInit();
            this.wizardPage2.SuspendLayout();
            this.wizardPage3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.wizard1, "wizard1");
            this.wizard1.FinishButtonTabIndex = 3;
            // 
            // 
            // 
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarCaptionInactiveText;
            this.wizard1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.wizard1.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.wizard1.HeaderDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.wizard1.HeaderDescriptionIndent = 16;
            this.wizard1.HeaderImage = global::Cymevio.Database.Shared.Win.Images.Datasource_Wizard;
            // 
            // 
            // 
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarCaptionInactiveText;
            this.wizard1.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            this.wizard1.Name = "wizard1";
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage1,
            this.wizardPage2,
            this.wizardPage3});
            this.wizard1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_FinishButtonClick);
            this.wizard1.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_CancelButtonClick);
            // 
            // wizardPage1
            // 
            resources.ApplyResources(this.wizardPage1, "wizardPage1");
            this.wizardPage1.AntiAlias = false;
            this.wizardPage1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.wizardPage1.Controls.Add(this.lbConnStr);
            this.wizardPage1.Controls.Add(this.btnOpenDbFile);
            this.wizardPage1.Controls.Add(this.label3);
            this.wizardPage1.Controls.Add(this.btnAddSourceDb);
            this.wizardPage1.Controls.Add(this.lbSourceHost);
            this.wizardPage1.Controls.Add(this.groupBox2);
            this.wizardPage1.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.PageHeaderImage = global::Cymevio.Database.Shared.Win.Images.Datasource_Wizard;
            this.wizardPage1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage1.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage1_NextButtonClick);
            // 
            // lbConnStr
            // 
            resources.ApplyResources(this.lbConnStr, "lbConnStr");
            this.lbConnStr.Name = "lbConnStr";
            // 
            // btnOpenDbFile
            // 
            this.btnOpenDbFile.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpenDbFile.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.btnOpenDbFile, "btnOpenDbFile");
            this.btnOpenDbFile.Name = "btnOpenDbFile";
            this.btnOpenDbFile.Click += new System.EventHandler(this.btnOpenDbFile_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnAddSourceDb
            // 
            this.btnAddSourceDb.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnAddSourceDb, "btnAddSourceDb");
            this.btnAddSourceDb.Name = "btnAddSourceDb";
            this.btnAddSourceDb.Click += new System.EventHandler(this.btnAddCon_Click);
            // 
            // lbSourceHost
            // 
            resources.ApplyResources(this.lbSourceHost, "lbSourceHost");
            this.lbSourceHost.Name = "lbSourceHost";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbErrorLimit);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbErrorLimit
            // 
            // 
            // 
            // 
            this.tbErrorLimit.BackgroundStyle.Class = "DateTimeInputBackground";
            this.tbErrorLimit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.tbErrorLimit.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            resources.ApplyResources(this.tbErrorLimit, "tbErrorLimit");
            this.tbErrorLimit.Name = "tbErrorLimit";
            this.tbErrorLimit.ShowUpDown = true;
            this.tbErrorLimit.Value = 1000;
            // 
            // wizardPage2
            // 
            resources.ApplyResources(this.wizardPage2, "wizardPage2");
            this.wizardPage2.AntiAlias = false;
            this.wizardPage2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.wizardPage2.Controls.Add(this.dataSourceControl1);
            this.wizardPage2.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.wizardPage2.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // dataSourceControl1
            // 
            resources.ApplyResources(this.dataSourceControl1, "dataSourceControl1");
            this.dataSourceControl1.Name = "dataSourceControl1";
            // 
            // wizardPage3
            // 
            resources.ApplyResources(this.wizardPage3, "wizardPage3");
            this.wizardPage3.AntiAlias = false;
            this.wizardPage3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.wizardPage3.Controls.Add(this.logControl1);
            this.wizardPage3.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage3.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage3.Name = "wizardPage3";
            this.wizardPage3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage3.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage3.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // logControl1
            // 
            resources.ApplyResources(this.logControl1, "logControl1");
            this.logControl1.Name = "logControl1";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.listView1);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvTables_ItemCheck);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DataImportDialog2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard1);
            this.Controls.Add(this.groupBox6);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataImportDialog2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataImportDialog_FormClosing);
            this.wizard1.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.wizardPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbErrorLimit)).EndInit();
            this.wizardPage2.ResumeLayout(false);
            this.wizardPage3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

	
	}
}
