/*
 * Starts the Windows Forms application: builds an AppInfo with branding, project and license file
 * extensions, feature switches and service addresses, shows a splash screen from it, adds an
 * editing module to its module list, then passes the AppInfo and command-line arguments to
 * AppStart.StartMain. An exception thrown during startup is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Business.Logic;
using Cymevio.Business.Framework;
using Cymevio.App.Shell;
using Cymevio.Business.Editing.Module;

namespace Cymevio.Database.Main
{
    static class Program
    {
        public const string AppTitle = "Database Master 2024";
        public const string AppName = "Database Master";
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
        /// such as common dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                if(args.Length > 0)
                {
                    string folder = args[0];
                }

                // Both settings must be applied before any window is created;
                // SetCompatibleTextRenderingDefault throws if a form already exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                AppInfo myAppInfo = new AppInfo {
                    IsFreeware = false,
                    AppColorAsStr = "#FFB447",
                    AppName = AppName,
                    AppTitle = AppTitle,
                    Version = "24.1.0.40124",
                    ShowFreemimButton = true,
                    LoadDbListOnConnection = true,
                    Modules = "Cymevio.Database.Win.dll",
                    ProjectFilterExt = ".dmproj",
                    AppIcon = Images.DatabaseManager,
                    ProjectFilterSave = "Project File (*.dmproj)|*.dmproj",
                    ProjectFilterOpen = "Project File (*.dmproj)|*.dmproj",
                    HelpFile = "DatabaseMasterUserManual.pdf",
                    LicenseExtension = ".dmlic",
                    PopulateTablesOnConnection = true,
                    LoadModules = true,
                    ShowProjectExplorer = true,
                    ShowDatabaseExplorer = true,
                    AppId = "win_databasemaster.vendor.example",
                    UpdateUrl = "https://vendor.example/download/versioninfo.xml",
                    HomePage = "https://vendor.example/products/database-master",
                    DefaultStoreUrl = "https://vendor.example/store/DMStore.xml"
                };

                AppStart.ShowSplashScreen(myAppInfo);

                // The module is added after the splash screen and before StartMain, so the AppInfo
                // handed to StartMain already lists it.
                List<BaseModule> moduleList = myAppInfo.ModuleList;
                moduleList.Add(new EditingModule {RibbonMenuName = "Editor"});

                AppStart.StartMain(myAppInfo, args);
            }
            catch (Exception exception)
            {
                // ToString includes the exception type, message and stack trace; Main then returns
                // and the process ends.
                MessageBox.Show(exception.ToString());
            }
        }

        #region Instances

        /// <summary>
        /// The value is read once when the class's static fields are initialized and is not
        /// refreshed afterwards.
        /// </summary>
        private static MainFrame mainFrame = AppStart.MainFrame;

        #endregion
    }
}
