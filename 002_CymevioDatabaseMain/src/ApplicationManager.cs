/*
 * Serves as the central service object behind the main window. It implements the report, message,
 * application and progress-bar service interfaces, and mostly forwards calls to dialogs, the
 * project manager, the workbench editor manager, a lazily created report manager and a
 * progress-bar manager. Nearly every action reads the active provider from
 * projectManager.ConnectionWorkspace.Provider, so projectManager must be assigned first, and
 * mainFrame is the owner window for dialogs opened without an explicit parent. Connecting runs on
 * a BackgroundWorker: ConnectToHost queues a WorkItem, DoConnect reports progress steps that the
 * worker handlers turn into OnConnect events, and the completion handler raises a final step of
 * 100 with Finished or Error. LicenseManager flags decide which providers may be used and which
 * trial or free-version windows appear, and GetSupports maps each provider type to a table of
 * feature flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Gui;
using Cymevio.Common.Reflection;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Logic.Win.Host;
using Cymevio.Database.Main.Controls;
using Cymevio.Database.Main.Data.Settings;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Reporting;
using Cymevio.Database.Shared.Win.QueryBuilder.Dialogs;
using Cymevio.Database.Shared.Win.XmlDB;
using Cymevio.Framework.Core;
using Cymevio.Framework.Data;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;
using Cymevio.Common.SnagIt.Licence;
using Cymevio.Database.Logic.Report;
using Cymevio.Framework.Dialogs;
using DevComponents.DotNetBar.Rendering;

namespace Cymevio.Database.Main
{
    /// <summary>
    /// Instances are handed to many dialogs as `this`, so one object answers as message, progress,
    /// report and application service for them; BulkImport and ImportData pass it twice for two
    /// different service parameters.
    /// </summary>
    public class ApplicationManager : IReportService, IMessageService, IApplicationService, IProgressBarService
    {
        #region Variables

        /// <summary>
        /// Owner window for every dialog raised by a method without a parent parameter: the error,
        /// info, question and warning boxes, the trial windows, update check, activation, query
        /// builder and reports.
        /// </summary>
        public Form		   mainFrame;
        /// <summary>
        /// A single filter entry, so the open and save dialogs only offer project files with the
        /// .dmproj extension.
        /// </summary>
        const string FILE_CHOOSE_FILTER = "Project File (*.dmproj)|*.dmproj";
        /// <summary>
        /// Text shown both by ShowTrialWindow and by the free-version form in CheckFreeVersion.
        /// </summary>
        private string m_TrialContent;
        public ProjectManager projectManager;
        public WorkbenchManager editorManager;
        /// <summary>
        /// Shared settings read by the export dialogs, the recent-file list, the colour scheme
        /// lookup and GetSnippetPath; it must be loaded before any of these run, including the
        /// static path helper.
        /// </summary>
        public static AppSettings appSettings;
        /// <summary>
        /// Captured once when the type is initialised; it is the base folder for the help file, the
        /// license activator and the Snippets folder returned by GetCodePath.
        /// </summary>
        public static string AppPath = Application.StartupPath;
        /// <summary>
        /// Static and shared by all instances; initProviders only appends, so each extra call adds
        /// the same twenty entries again.
        /// </summary>
        public static List<ProviderType> Providers = new List<ProviderType>();

        /// <summary>
        /// step is a progress value from 0 to 100: DoConnect sends 10, 20, 30 and 50, and the
        /// completion handler always sends 100. exp is filled only for ConnectionStatus.Error.
        /// </summary>
        public delegate void ConnectionEventHandler(int step, ConnectionStatus status, string msg, Exception exp);
        /// <summary>
        /// Backing field for OnConnect; the event accessors change it only through compare-and-swap
        /// loops, so handlers added or removed from different threads are not lost.
        /// </summary>
        ConnectionEventHandler m_OnConnect;
        /// <summary>
        /// Runs DoConnect away from the UI thread. CreateConnection must have run before
        /// ConnectToHost, because BackgroundWorker throws on ReportProgress while
        /// WorkerReportsProgress is false, and without the DoWork handler nothing would connect.
        /// </summary>
        System.ComponentModel.BackgroundWorker a_Connector;
        string workspace;
        /// <summary>
        /// Created on the first ShowReport call from ConfigManager.reportSettingsPath and then
        /// reused by both ShowReport overloads.
        /// </summary>
        private ReportManager a_ReportManager;
        /// <summary>
        /// Every dataset passes through this converter, together with the active provider, before a
        /// report is viewed.
        /// </summary>
        private DataSetConverterManager m_DataSetConverter = new DataSetConverterManager();
        /// <summary>
        /// Receives every IProgressBarService call made on this object.
        /// </summary>
        private ProgressBarManager m_ProgressBarManager = new ProgressBarManager();
        private String m_OwaspTopTen;

        #endregion

        #region Public Functions
        /// <summary>
        /// Can connect to database provider
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool CanConnectToProvider(ProviderType pt)
        {
            if (!LicenseManager.TrialVersion && !LicenseManager.IsEnterpriseLicense)
                if (
                    pt == ProviderType.VistaDB ||
                    pt == ProviderType.SQLiteCF ||
                    pt == ProviderType.SapDB ||
                    pt == ProviderType.Informix ||
                    pt == ProviderType.DB2 ||
                    pt == ProviderType.NuoDb)
                {
                    return false;
                }

            return true;
        }

        /// <summary>
        /// Appends twenty provider types in a fixed order, which becomes the order of the Providers
        /// list. Npgsql and MariaDb, which GetSupports and ShowHostInfo handle, are not in this
        /// list.
        /// </summary>
        void initProviders()
        {
            Providers.Add(ProviderType.Mongo);
            Providers.Add(ProviderType.Oracle);
            Providers.Add(ProviderType.MSSQLServer);
            Providers.Add(ProviderType.MySQL);
            Providers.Add(ProviderType.PostgreSQL);
            Providers.Add(ProviderType.NuoDb);
            Providers.Add(ProviderType.VistaDB);
            Providers.Add(ProviderType.SapDB);
            Providers.Add(ProviderType.DB2);
            Providers.Add(ProviderType.Informix);
            Providers.Add(ProviderType.FireBird);
            Providers.Add(ProviderType.SQLite);
            Providers.Add(ProviderType.Odbc);
            Providers.Add(ProviderType.OleDb);
            Providers.Add(ProviderType.Ingres);
            Providers.Add(ProviderType.EffiProz);
            Providers.Add(ProviderType.Devart);
            Providers.Add(ProviderType.SQLCECF);
            Providers.Add(ProviderType.SQLCEDesktop);
            Providers.Add(ProviderType.SQLCECompact);
        }

        /// <summary>
        /// Both ReStart and AppExit hand off to WinForms: Restart closes the application and
        /// launches a new instance, and Exit closes all windows and ends the message loops.
        /// </summary>
        public void ReStart()
        {
            Application.Restart();
        }

        public void AppExit()
        {
            Application.Exit();
        }
        #endregion

        #region Connect To External Host

        /// <summary>
        /// On Connect Event Handler
        /// </summary>
        public event ConnectionEventHandler OnConnect
        {
            // Lock-free add: snapshot the current delegate, build the combined delegate, and
            // install it with CompareExchange only if the field still holds the snapshot. If
            // another thread changed the field in between, the returned value differs and the loop
            // retries with that newer value.
            add 
            {
                ConnectionEventHandler ev;
                ConnectionEventHandler ev2 = m_OnConnect;

                do
                {
                    ev = ev2;
                    ConnectionEventHandler value2 = (ConnectionEventHandler)Delegate.Combine(ev, value);
                    // CompareExchange returns the value that was in the field before the call;
                    // when that equals ev the swap happened and the loop ends.
                    ev2 = System.Threading.Interlocked.CompareExchange(ref m_OnConnect, value2, ev);

                } while (ev2 != ev);
            }

            // Same compare-and-swap pattern using Delegate.Remove. Removing a handler that was
            // never added leaves the list unchanged, so the loop finishes after one pass.
            remove 
            {
                ConnectionEventHandler ev;

                ConnectionEventHandler ev2 = m_OnConnect;

                do
                {
                    ev = ev2;
                    ConnectionEventHandler value2 = (ConnectionEventHandler)Delegate.Remove(ev, value);
                    ev2 = System.Threading.Interlocked.CompareExchange(ref m_OnConnect, value2, ev);
                } while (ev2 != ev);
            }
        }
        /// <summary>
        /// Public way for other code to raise OnConnect with the same arguments the worker uses;
        /// with no subscribers it does nothing.
        /// </summary>
        public void FireConnectionEvent(int step, ConnectionStatus status, string msg, Exception exp)
        {
            if (m_OnConnect != null)
                m_OnConnect(step, status, msg, exp);
        }

        /// <summary>
        /// Turns on progress reporting and wires the three worker handlers. Each call subscribes
        /// them again, so calling it twice would run DoConnect twice per connection and doubles
        /// every event.
        /// </summary>
        void CreateConnection()
        {
            this.a_Connector.WorkerReportsProgress = true;
            this.a_Connector.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            this.a_Connector.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);
            this.a_Connector.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The argument is the WorkItem built by ConnectToHost; `as`
        /// gives null for any other type. An exception thrown by DoConnect is caught by
        /// BackgroundWorker and appears as e.Error in worker_RunWorkerCompleted.
        /// </summary>
        void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            WorkItem wi = e.Argument as WorkItem;

            DoConnect(wi, e);

        }

        /// <summary>
        /// Raised through the worker's synchronization context, which is the UI thread when the
        /// worker was started from it. It forwards the percentage as the step and the UserState
        /// text as the message, always with status Continue.
        /// </summary>
        void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.m_OnConnect(e.ProgressPercentage, ConnectionStatus.Continue, e.UserState.ToString(), null);
        }

        /// <summary>
        /// Final event for every run, always at step 100. If provider.Connect throws, for example,
        /// subscribers get (100, Error, the exception message, the exception) and never receive
        /// Finished; a clean run ends with (100, Finished, "", null).
        /// </summary>
        void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.m_OnConnect(100, ConnectionStatus.Error, e.Error.Message, e.Error);
            }
            else
            {
                this.m_OnConnect(100, ConnectionStatus.Finished, "", null);
            }
        }

        /// <summary>
        /// Connect To Given Host
        /// </summary>
        /// <param name="cd"></param>
        /// <param name="provider"></param>
        public void ConnectToHost(ConnectionData cd, DatabaseProvider provider)
        {
            var wi = new WorkItem();
            wi.condata = cd;
            wi.provider = provider;
            this.a_Connector.RunWorkerAsync(wi);

            
        }

      

        /// <summary>
        /// Connect 
        /// </summary>
        /// <param name="wi"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool DoConnect(WorkItem wi, System.ComponentModel.DoWorkEventArgs e)
        {
            ConnectionData cd = wi.condata;
            DatabaseProvider provider = wi.provider;

               
            this.a_Connector.ReportProgress(10, "[" + cd.ConnectionName + "] Host Connecting...");
            // The tunnel is attempted before provider.Connect. A failed tunnel only reports a
            // message at step 20, and the connection attempt continues.
            if (cd.UseSSH)
            {
                // Only the text before the first '|' of the SSH connection string is shown in the
                // progress message.
                this.a_Connector.ReportProgress(10, "SSH Tunneling... " + cd.SSHConnectionString.Substring(0, cd.SSHConnectionString.IndexOf('|')));
                if (provider.SSHConnect(cd.SSHConnectionString, cd.HostName))
                {
                    this.a_Connector.ReportProgress(20, "SSH Tunneling Ready...");
                }
                else
                {
                    this.a_Connector.ReportProgress(20, "Ssh tunneling is not ready. Please check ssh string");
                }
            }

            provider.Connect(cd.ConnectionString, true);
            

            this.a_Connector.ReportProgress(30, "[" + cd.DefaultDatabase + "] Connection Established...');");
            // Set right after Connect returns and before ForceOpenConnection and LoadDatabaseList,
            // so it stays true even if either of those later calls throws.
            cd.IsConnected = true;
            provider.ForceOpenConnection();

            this.a_Connector.ReportProgress(50, "Database Tables Loading...");
            // Last step of the worker; the completion handler's step 100 follows once this
            // returns.
            provider.LoadDatabaseList(true);
                          
            return true;
        }
        #endregion

        #region Disconnect
        /// <summary>
        /// Returns quietly when no provider is active. Any exception, whether from Disconnect or
        /// from reaching the workspace, is swallowed, so callers never see a failure here.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (this.projectManager.ConnectionWorkspace.Provider == null)
                    return;

                this.projectManager.ConnectionWorkspace.Provider.Disconnect();
            }
            catch (Exception) { }
        }
        #endregion  

        #region Popup Dialogs
        public void ShowAboutDialog(Form parent)
        {
            AssemblyInfo ai = new AssemblyInfo(Assembly.GetExecutingAssembly());
            using (AboutDialog ad = new AboutDialog())
            {
                ad.SetTitle(ai.AssemblyProduct);
                ad.SetLogo(Images.dmlogo2);
                ad.SetProductName(ai.AssemblyProduct);
                ad.SetVersion(ai.AssemblyVersion);
                ad.SetLicenseInfo(LicenseManager.LicenseInfo);
                ad.Copyright(ai.AssemblyCopyright);
                ad.ShowDialog(parent);
            }
        }
            
        /// <summary>
        /// Sql Export
        /// </summary>
        /// <param name="parent"></param>
        public void SqlExport(Form parent)
        {
            // Like the other modal dialogs below, it is created in a using block so it is disposed
            // after ShowDialog returns. It receives this object as a service, the active provider
            // and the shared SqlExportSettings instance from appSettings.
            using (SQLExportDialog frm = new SQLExportDialog(this, this.projectManager.ConnectionWorkspace.Provider, null, ApplicationManager.appSettings.SqlExportSettings))
            {
                frm.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Package Export
        /// </summary>
        /// <param name="parent"></param>
        public void PackageExport(Form parent)
        {
            // Same pattern as SqlExport, but passes PackageExportSettings.
            using (PackageExportDialog frm = new PackageExportDialog(this,projectManager.ConnectionWorkspace.Provider, null, ApplicationManager.appSettings.PackageExportSettings))
            {
                frm.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Data Export
        /// </summary>
        /// <param name="parent"></param>
        public void DataExport(Form parent)
        {
            // Uses the dialog's static Show helper instead of a using block, passing this object
            // as a service.
            MultipleDataExportDialog.Show(parent, projectManager.ConnectionWorkspace.Provider, this);
        }

        /// <summary>
        /// Data Import
        /// </summary>
        /// <param name="parent"></param>
        public void CsvImport(Form parent)
        {
            // Another import dialog variant is opened by ImportData further down.
            using (DataImportDialog frm = new DataImportDialog(projectManager.ConnectionWorkspace.Provider, this))
            {
                frm.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Backup Or Restore File
        /// </summary>
        /// <param name="parent"></param>
        public void PackageImport(Form parent)
        {
            using (PackageImportDialog frm = new PackageImportDialog(projectManager.ConnectionWorkspace.Provider, this))
            {
                frm.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Import Xml Data into current database
        /// </summary>
        /// <param name="parent"></param>
        public void XmlImport(Form parent)
        {
            using (XmlImportDialog frm = new XmlImportDialog(projectManager.ConnectionWorkspace.Provider, this))
            {
                frm.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Get Project File and Open
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="projectFilePath"></param>
        public void OpenProjectSelector(MainFrame parent,String projectFilePath)
        {
            if (projectFilePath.Length==0)
            ProjectSelectorDialog.Show(parent,this, appSettings.ProjectSettings.RecentFiles);
        }

        /// <summary>
        /// Execute Bulk Sql
        /// </summary>
        /// <param name="parent"></param>
        public void BulkImport(Form parent)
        {
            // This object is passed twice, once for each service parameter the bulk import dialog
            // takes.
            using (BulkSqlImportDialog frm = new BulkSqlImportDialog(projectManager.ConnectionWorkspace.Provider, this, this))
            {
                frm.ShowDialog(parent);
            }
        }
        #endregion

        #region Main Menu
        /// <summary>
        /// Show Help Conten
        /// </summary>
        public void HelpContent()
        {
            try
            {
                // The help file is looked up next to the executable. If Process.Start throws, for
                // example because the file is missing, the error goes to the error dialog instead
                // of propagating.
                System.Diagnostics.Process.Start(ApplicationManager.AppPath + "\\" + "Cymevio_v4903_Userguide.chm");
            }
            catch (Exception ex)
            {
                ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// License Activation Form
        /// </summary>
        public void Activation()
        {
            // The activator gets the application folder; only the middle argument of SetInfo
            // carries a message.
            using (LicenseActivator frm = new LicenseActivator(AppPath))
            {
                frm.SetInfo("", "Please provide e-mail and key in order to activation.", "");
                frm.ShowDialog(this.mainFrame);
            }
         }
        #endregion

        #region Mainframe Related Events

        #region New Project
        /// <summary>
        /// Create new Project
        /// </summary>
        public bool NewProject(Form parent, IConnectionService ics)
        {
            DialogResult status = projectManager.CheckProjectStatus();
            if (status == DialogResult.Cancel)
                return false;
            if (status == DialogResult.Yes)
                projectManager.SaveProject();

            DialogResult d = ProjectSetupDialog.Show(parent, ics, this,false, 0);
            if (d == DialogResult.OK)
            {
                // Remembers the engine chosen in the setup dialog so the next setup can preselect
                // it.
                appSettings.GeneralSettings.LastSelectedDatabaseEngine = ProjectSetupDialog.lastSelectedItem;

             
                // Reopens the newly created project through the path-based OpenProject, which also
                // adds it to the recent files.
                OpenProject(ProjectManager.CurrentProject.ProjectFullPath);
                
                return true;
            }

            return false;
           
        }
        #endregion

        #region Open Project		     
        /// <summary>
        /// Open Project
        /// </summary>
        public void OpenProject(Form parent)
        {
            
            // Multi-select is off, so only the first entry is used; a null or empty result means
            // the user cancelled, and nothing is opened.
            string[] projectFilename = GuiUtil.OpenFile(parent, FILE_CHOOSE_FILTER, false);
            if (projectFilename != null && projectFilename.Length > 0)
                OpenProject(projectFilename[0]);
                                   
        }


      
        /// <summary>
        /// Open Project
        /// </summary>
        /// <param name="projectFile"></param>
        /// <returns></returns>
        public bool OpenProject(String projectFile)
        {
            if (string.IsNullOrEmpty(projectFile))
                return false;
            Cursor.Current = Cursors.WaitCursor;
            appSettings.ProjectSettings.NoteRecentFiles(projectFile);

            bool succeed = projectManager.ReadProject(projectFile);

            Cursor.Current = Cursors.Default;

            return succeed;
         }
        #endregion

        #region Save as Project		     
        /// <summary>
        /// Save As Project
        /// </summary>
        public void SaveAsProject(Form parent)
        {
           
            // The default extension comes from Extensions.DmProjExt. A null or empty name means
            // the user cancelled, and nothing is saved or recorded.
            string projectFilename = GuiUtil.SaveFile(parent, FILE_CHOOSE_FILTER, Cymevio.Framework.Core.Extensions.DmProjExt);
            if (projectFilename != null && projectFilename.Length > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The project is saved before it is noted in the recent list.
                projectManager.SaveProject(projectFilename);

                appSettings.ProjectSettings.NoteRecentFiles(projectFilename);
                Cursor.Current = Cursors.Default;
            }
           
        }

        /// <summary>
        /// Save Project
        /// </summary>
        public void SaveProject()
        {
            projectManager.SaveProject();
        }





        #endregion

        #region EditProject

        /// <summary>
        /// Opens the same setup dialog as NewProject, with the flag set to true, and ignores its
        /// result.
        /// </summary>
        public void EditProject(Form parent, IConnectionService ics)
        {
            ProjectSetupDialog.Show(parent, ics,this,true, 0);
        }
        #endregion

        #region Dialogs
        /// <summary>
        /// All four overloads go to AdvancedMessageDialog with the provider summary from
        /// GetServerInfo. Those without a parent use mainFrame, and the exception-only overload
        /// uses the exception's Message as the text.
        /// </summary>
        public void ShowErrorDialog(string msg)
        {
            AdvancedMessageDialog.ShowErrorDialog(this.mainFrame, msg, null, GetServerInfo());
        }

        public void ShowErrorDialog(Form parent, string msg, Exception exp)
        {
            AdvancedMessageDialog.ShowErrorDialog(parent, msg, exp, GetServerInfo());
        }

        public void ShowErrorDialog(string msg, Exception exp)
        {
            AdvancedMessageDialog.ShowErrorDialog(this.mainFrame, msg, exp, GetServerInfo());
        }

        public void ShowErrorDialog(Exception exp)
        {
            AdvancedMessageDialog.ShowErrorDialog(this.mainFrame, exp.Message, exp, GetServerInfo());
        }

        /// <summary>
        /// Builds "ProviderType : ServerInfo", for example "MySQL : " followed by the provider's
        /// server info text, or an empty string when no provider is active.
        /// </summary>
        private string GetServerInfo()
        {
            string info = "";
            if (projectManager.ConnectionWorkspace.Provider != null)
                info += projectManager.ConnectionWorkspace.Provider.ProviderType.ToString() + " : " + projectManager.ConnectionWorkspace.Provider.ServerInfo;
            return info;
        }

        public void ShowInfoDialog(string msg)
        {
            MessageBoxEx.Show(this.mainFrame, msg, Localized.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Yes/No box titled with the application's product name; the caller gets the button the
        /// user pressed.
        /// </summary>
        public DialogResult ShowQuestionDialog(string msg)
        {
            return MessageBoxEx.Show(this.mainFrame, msg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Uses an empty reason, unlike the two-argument overload.
        /// </summary>
        public void ShowWarningDialog(string msg)
        {
            WarningMessageBox.Show(this.mainFrame, msg,string.Empty);
        }

        public void ShowWarningDialog(string msg, string reason)
        {
            WarningMessageBox.Show(this.mainFrame, msg, reason);
        }
        #endregion

        /// <summary>
        /// Fixed value that does not depend on the assembly attributes used by the About dialog.
        /// </summary>
        public string ProductName
        {
            get { return "Cymevio"; }
        }

        #region Trial & Free Version
        /// <summary>
        /// Trial Expired or Not
        /// </summary>
        /// <returns></returns>
        public bool TrialExpired()
        {
            if (!LicenseManager.IsLicensed)
                return (!LicenseManager.TrialVersion);

            return false;
        }

        /// <summary>
        /// The expired form appears only for an unlicensed user with FreeVersion set. The return
        /// value is computed separately and is true whenever the user is unlicensed and not in a
        /// trial. For example, unlicensed with FreeVersion true and TrialVersion false shows the
        /// form and returns true.
        /// </summary>
        public bool CheckFreeVersion()
        {
            if (!LicenseManager.IsLicensed)
            {
                if (LicenseManager.FreeVersion)
                {
                    TrialExpiredForm tf = new TrialExpiredForm(this);
                    tf.SetText(this.m_TrialContent);
                    tf.SetLogo(Images.dmlogo2);
                    tf.ShowDialog(this.mainFrame);
                }
            }

            return (!LicenseManager.IsLicensed && !LicenseManager.TrialVersion);
        }

        /// <summary>
        /// Show Trial Version Window
        /// </summary>
        public void ShowTrialWindow()
        {
            // Shows the logo, the shared trial text and LicenseManager.DaysLeft in a modal window
            // owned by mainFrame.
            TrialForm tf = new TrialForm();
            tf.SetInfo(Images.dmlogo2, this.m_TrialContent, LicenseManager.DaysLeft);
            tf.ShowDialog(this.mainFrame);
        }

        /// <summary>
        /// Title formatting is left entirely to the workbench manager.
        /// </summary>
        public string FormatDataViewTitle(string name)
        {
            return editorManager.FormatDataViewTitle(name);
        }

        public void UpdateCheck() {
            // The running assembly's version is handed to the update form for its check.
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            using ( UpdateCheckForm updateCheckForm = new UpdateCheckForm(ver) ) {
                updateCheckForm.ShowDialog(this.mainFrame);
            }
        }

        /// <summary>
        /// Maps the stored scheme name to a colour scheme. For example, "Office2007" gives Silver
        /// and "DotNet40" gives Black. Any unmatched value, including null, which matches no case,
        /// falls through to Blue, the same as "DotNet20".
        /// </summary>
        public eOffice2010ColorScheme GetColorSchema()
        {
            String colorSchema = ApplicationManager.appSettings.GeneralSettings.AppColorSchema;
            switch (colorSchema)
            {
                case "DotNet20":
                    return eOffice2010ColorScheme.Blue;
                case "DotNet40":
                    return eOffice2010ColorScheme.Black;
                case "Office2010":
                    return eOffice2010ColorScheme.VS2010;
                case "Office2007":
                    return eOffice2010ColorScheme.Silver;
            }

            return eOffice2010ColorScheme.Blue;
        }
        #endregion
        #endregion

        #region IتConnectionEventListener Members

        public BaseHostInfoControl ShowHostInfo()
        {
            // Picks a host-info control for the active provider's type, fills it through
            // PopulateData and returns it for the caller to host. OleDb, Npgsql, Devart, MariaDb
            // and any unlisted type share the generic control. The finally block restores the
            // cursor even when construction or PopulateData throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
            try
            {
                BaseHostInfoControl hf = null;

                switch (projectManager.ConnectionWorkspace.Provider.ProviderType)
                {
                    case ProviderType.MySQL:
                        hf = new MySQLServerInfoControl();
                        break;
                    case ProviderType.PostgreSQL:
                        hf = new PostgreServerInfoForm();
                        break;
                    case ProviderType.SQLite:
                        hf = new SQLiteHostInfoForm();
                        break;
                    case ProviderType.Odbc:
                        hf = new OdbcHostInfoForm();
                        break;
                    case ProviderType.OleDb:
                    case ProviderType.Npgsql:
                    case ProviderType.Devart:
                    case ProviderType.MariaDb:
                        hf = new CommonDataSourceInfoControl();
                        break;
                    case ProviderType.FireBird:
                        hf = new FireBirdServerInfoForm();
                        break;
                    case ProviderType.Oracle:
                        hf = new OracleHostInfoControl();
                        break;
                    case ProviderType.MSSQLServer:
                        hf = new SqlServerHostInfoForm();
                        break;
                    case ProviderType.Mongo:
                        hf = new MongoHostInfoForm();
                        break;
                    case ProviderType.Ingres:
                        hf = new IngresHostInfoControl();
                        break;
                    case ProviderType.DB2:
                        hf = new DB2HostInfoForm();
                        break;
                    case ProviderType.Informix:
                        hf = new InformixHostInfoControl();
                        break;
                    case ProviderType.EffiProz:
                        hf = new EffiProzHostInfoForm();
                        break;
                    case ProviderType.NuoDb:
                        hf = new NuoDbHostInfoForm();
                        break;
                    default:
                        hf = new CommonDataSourceInfoControl();
                        break;
                }

                hf.PopulateData(projectManager.ConnectionWorkspace.Provider, this);
                return hf;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion
       
        #region Show Report Rdlc
        /// <summary>
        /// Always uses the generic DataSetReport with an empty title. The dataset is converted for
        /// the active provider first, and any failure, including creating the report manager, is
        /// shown in an error dialog instead of propagating.
        /// </summary>
        public void ShowReport(DataSet ds,bool addTitle)
        {
            try
            {
                if( a_ReportManager == null )
                    a_ReportManager = new ReportManager(ConfigManager.reportSettingsPath);

                BaseReport report = Cymevio.Database.Reporting.ReportFactory.CreateReport(typeof(DataSetReport));
               
                DataSet myDataSet = m_DataSetConverter.ConvertDataSet(projectManager.ConnectionWorkspace.Provider, ds);
                a_ReportManager.ViewReport(report, myDataSet, this.mainFrame, "");
            }
            catch (Exception exp)
            {
                ShowErrorDialog(exp);
            }
        }

        /// <summary>
        /// The report manager is created before the null check, so even a null ReportData creates
        /// it, then shows the no-report message and returns.
        /// </summary>
        public void ShowReport(ReportData rd, object hintobj)
        {
            if (a_ReportManager == null)
                a_ReportManager = new ReportManager(ConfigManager.reportSettingsPath);

            if (rd == null)
            {
                ShowInfoDialog(Localized.NoReportFileMsg);
                return;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Data comes from the report definition for the active provider, with hintobj
                // passed through, and is then converted like in the other overload.
                DataSet ds = rd.GetReportDataSet(projectManager.ConnectionWorkspace.Provider, hintobj);
                ds = m_DataSetConverter.ConvertDataSet(projectManager.ConnectionWorkspace.Provider, ds);
                // Only an exact empty string selects the generated DataSetReport, which carries
                // the key/value flag across; a null file name is not equal to string.Empty and
                // takes the file branch.
                if (rd.ReportFileName == string.Empty)
                {
                    BaseReport report = Cymevio.Database.Reporting.ReportFactory.CreateReport(typeof(DataSetReport));
                    report.IsKeyValueReport = rd.IsKeyValueReport;
                    a_ReportManager.ViewReport(report, ds, this.mainFrame, rd.ReportName);
                }
                else
                {
                    // Named report files are loaded as bytes by the logic-layer factory and viewed
                    // from those bytes.
                    byte[] repBytes = Cymevio.Database.Logic.Report.ReportFactory.GetReport(rd.ReportFileName);
                    a_ReportManager.ViewReport(repBytes, ds, this.mainFrame, rd.ReportName);
                }
            }
            catch (Exception exp)
            {
                ShowErrorDialog(exp);
            }
            // Placed after the try/catch, so the cursor is reset both after success and after an
            // error dialog.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region Show Maintenance Form

        /// <summary>
        /// Opens a maintenance editor only for MySQL, SQLite and PostgreSQL; for every other
        /// provider it does nothing. The editorManager parameter hides the field of the same name,
        /// so the caller's manager is the one used.
        /// </summary>
        public void Maintenance(WorkbenchManager editorManager, Form parent)
        {
            if (projectManager.ConnectionWorkspace.Provider.ProviderType == ProviderType.MySQL)
            {
                editorManager.CreateEditor(typeof(MySqlMaintenanceForm), parent, Images.Toolbox1, "",
                    Localized.Maintenance, false);
            }
            else if (projectManager.ConnectionWorkspace.Provider.ProviderType == ProviderType.SQLite)
            {
                editorManager.CreateEditor(typeof(SQLiteMaintenanceForm), parent, Images.Toolbox1,
                    "", Localized.Maintenance, false);
            }
            else if (projectManager.ConnectionWorkspace.Provider.ProviderType == ProviderType.PostgreSQL)
                editorManager.CreateEditor(typeof(PostgreMaintenanceForm), parent, Images.Toolbox1,
                    "",
                    Localized.Maintenance, false);
        }
        
        #endregion
       
        #region Utilities
        /// <summary>
        /// Xml To Xml Db Converter
        /// </summary>
        public void XmlToXmlDBConverter()
        {
            // Modal converter window owned by mainFrame, disposed when it closes.
            using (var frm = new XmlDBConverterForm())
            {
                frm.ShowDialog(this.mainFrame);
            }
        }

        /// <summary>
        /// Show Query Builder
        /// </summary>
        public void ShowQueryBuilder(IFrameworkServiceProvider ifsp)
        {
            // The wait cursor covers building the query builder form for the active provider. It
            // is reset after the dialog closes.
            Cursor.Current = Cursors.WaitCursor;

            DatabaseProvider p = projectManager.ConnectionWorkspace.Provider;
            using (QueryBuilderForm2 form = new QueryBuilderForm2(ifsp, p, null))
            {
                // Only an OK result opens a new query editor, which is preloaded with the SQL the
                // builder produced.
                if (form.ShowDialog(this.mainFrame) == DialogResult.OK)
                    editorManager.AddQueryEditor(this.mainFrame, typeof(QueryEditor), "", "Sql Editor", "", form.SqlStatement, Images.sql_script_new16);
            }
            Cursor.Current = Cursors.Default;
        }

       
         

        /// <summary>
        /// Builds a new dictionary on each call. A missing key means the feature is not offered, so
        /// callers should use ContainsKey or TryGetValue, because the indexer throws for absent
        /// keys. Every type that initProviders adds has a case below, and any other type throws.
        /// </summary>
        public Dictionary<Support, bool> GetSupports(DatabaseProvider provider)
        {
            Dictionary<Support, bool> supports = new Dictionary<Support, bool>();
            switch (provider.ProviderType)
            {
                // PostgreSQL and MySQL get the full set of 19 flags, the only sets that include
                // both UserManagement and Maintenance.
                case ProviderType.PostgreSQL:
                    {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.UserManagement, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Maintenance, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                case ProviderType.MySQL:
                    {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.UserManagement, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Maintenance, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                // 17 flags: Maintenance is included, but UserManagement and Procedure are not.
                case ProviderType.SQLite:
                    {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Reports, true);                       
                        supports.Add(Support.Maintenance, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                // 17 flags with Procedure but without Maintenance or UserManagement. The Odbc,
                // OleDb, DB2, MSSQLServer and Oracle groups below add the same 17 keys.
                case ProviderType.FireBird:
                    {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                // Four provider types share one case; the flags match the FireBird set, with
                // Reports simply added first.
                case ProviderType.Odbc:
                case ProviderType.Informix:
                case ProviderType.Ingres:
                case ProviderType.NuoDb:
                    {
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                // Five more types share the same 17-flag set.
                case ProviderType.OleDb:
                case ProviderType.SQLCECompact:
                case ProviderType.SQLCEDesktop:
                case ProviderType.SapDB:
                case ProviderType.VistaDB:
                    {
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                // Same 17 flags, with Reports added last; insertion order does not affect lookups.
                case ProviderType.DB2:
                case ProviderType.EffiProz:
                     {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        supports.Add(Support.Reports, true);
                        break;
                    } 
                case ProviderType.MSSQLServer:
                    {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                case ProviderType.Oracle:
                    {
                        supports.Add(Support.Database, true);
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.Procedure, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.View, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.QueryBuilder, true);
                        supports.Add(Support.ImportData, true);
                        supports.Add(Support.ExportData, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);
                        break;
                    }
                // Npgsql, Devart and MariaDb get only the basic table, query and search features.
                case ProviderType.Npgsql:
                case ProviderType.Devart:
                case ProviderType.MariaDb:
                     {
                        supports.Add(Support.Table, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.RelationalDB, true);             
                        break;
                     }
                // 9 flags: no Reports, Database, QueryBuilder or import/export flags, but
                // Relations, PackGo and CodeFactory are kept.
                case ProviderType.SQLCECF:
                    {
                        supports.Add(Support.Table, true);
                        supports.Add(Support.Relations, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.CodeFactory, true);
                        supports.Add(Support.PackGo, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.RelationalDB, true);
                        supports.Add(Support.LINQEntitiy, true);                                         
                        break;
                    }
                // The only case that stores a false value: Database is present but disabled, so a
                // check that only looks for the key would wrongly treat it as supported.
                // NoRelationDB replaces RelationalDB.
                case ProviderType.Mongo:
                {
                        supports.Add(Support.Database, false);
                        supports.Add(Support.Reports, true);
                        supports.Add(Support.Table, true);
                        supports.Add(Support.UserManagement, true);
                        supports.Add(Support.SQLQuery, true);
                        supports.Add(Support.Search, true);
                        supports.Add(Support.XmlImport, true);
                        supports.Add(Support.Csv, true);
                        supports.Add(Support.NoRelationDB, true);
                        supports.Add(Support.LINQEntitiy, true);               
                                   
                        break;
                }
                default:
                    // Reached for any provider type without a case; the message includes the type
                    // name.
                    throw new Exception("Unknown Database Provider " + provider.ProviderType);
            }

            return supports;
        }
        
        #endregion

        #region IApplicationService Members

        public void ChangeTitle(string title)
        {
        }

        #region Data Import
        public void ImportData(Form parent)
        {
            // Import dialog variant that receives this object for two service parameters, unlike
            // CsvImport's DataImportDialog.
            using (DataImportDialog2 frm = new DataImportDialog2(projectManager.ConnectionWorkspace.Provider, this, this))
            {
                frm.ShowDialog(parent);
            }
        }
        #endregion

        #endregion
  
        #region IProgressBarService Members

        /// <summary>
        /// All IProgressBarService calls are forwarded unchanged to the progress-bar manager.
        /// </summary>
        public void Show(IProgressService cancelService, string title, string msg, Control parent)
        {
            this.m_ProgressBarManager.Show(cancelService, title, msg, parent);
        }

        public void Start(IProgressService cancelService, string title, string msg, Form parent)
        {
            this.m_ProgressBarManager.Start(cancelService, title, msg, parent);
        }

        public void Start(IProgressService cancelService, string title, string msg)
        {
            this.m_ProgressBarManager.Start(cancelService, title, msg);
        }

        public void StatusInfo(int step, string msg)
        {
            this.m_ProgressBarManager.StatusInfo(step, msg);
        }

        /// <summary>
        /// Close and Stop both call the manager's Stop, so they behave the same.
        /// </summary>
        public void Close()
        {
            this.m_ProgressBarManager.Stop();
        }

        public void Stop()
        {
            this.m_ProgressBarManager.Stop();
        }

        #endregion

        /// <summary>
        /// The template folder and the query type name are joined with a backslash, then the object
        /// name is appended. For example, TemplateFolder "T", a query type named "Q" and dboName
        /// "orders" give "T\Q\orders". A rooted dboName replaces the whole path, as Path.Combine
        /// does.
        /// </summary>
        public static string GetSnippetPath(QueryType qtype, string dboName)
        {
            return Path.Combine(appSettings.GeneralSettings.TemplateFolder + "\\" + qtype.ToString(), dboName);
        }

        public static string GetCodePath()
        {
            // Snippets folder directly under the application's startup folder.
            return Path.Combine(AppPath, "Snippets");
        }

        public void ActivateSoftware() {
            // Same as Activation; it exists so the application service can trigger activation.
            Activation();
        }

        public string WorkSpace
        {
            get { return workspace; }
        }

        /// <summary>
        /// These three properties return fixed false values and do not consult LicenseManager.
        /// </summary>
        public bool IsDemoVersion {
            get { return false; }
        }

        public bool IsEnterpriseLicense {
            get { return false; }
        }

        public bool UseMobileView {
            get { return false; }
        }

        /// <summary>
        /// Carries the connection data and provider to the worker as the single argument
        /// RunWorkerAsync accepts.
        /// </summary>
        public class WorkItem
        {
            public ConnectionData condata;
            public DatabaseProvider provider;
        }

        /// <summary>
        /// Continue marks the intermediate steps from worker_ProgressChanged; Error and Finished
        /// come only from the completion handler, at step 100.
        /// </summary>
        public enum ConnectionStatus
        {
            Continue = 1,
            Error = 2,
            Finished = 3
        }
    }
}
