/*
 * Runs the desktop application's startup and holds the shared state that startup leaves behind:
 * the main window, the app info and the loaded settings. StartMain sets up crash handling, stores
 * the AppInfo, reads the license and the configuration, then builds and runs the WPF Application
 * and saves the settings once it returns. The splash-screen helpers all depend on the
 * ShowSplashScreenDialog flag, and they also depend on ShowSplashScreen having created the splash
 * window first. Unhandled exceptions from the AppDomain and from Windows Forms threads end in one
 * dialog, whose send button passes a report to MsgHelper.
 */
using System;
using System.Linq;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Dialogs;
using System.IO;
using Cymevio.Business.Logic;
using Cymevio.App.Shell.Dialogs;
using System.Windows;
using Cymevio.App.LicenseManager.Logic;
using System.Reflection;
using Cymevio.App.Shell.Logic;

namespace Cymevio.App.Shell
{
    public static class AppStart
    {
        public static MainFrame MainFrame;
        static AppInfo _appInfo;

        public static void StartMain(Cymevio.Business.Logic.AppInfo ai, string[] args)
        {
            // Registered first so crash.txt in the base directory is written before the dialog
            // opens; each crash overwrites the file, and a non-Exception object is written as the
            // text "null".
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                var ex = e.ExceptionObject as Exception;
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crash.txt");
                File.WriteAllText(path, ex?.ToString() ?? "null");
            };
            // Then the exception dialog, which can send a report.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // Exceptions on Windows Forms UI threads go only to the dialog, not to crash.txt.
            System.Windows.Forms.Application.ThreadException += AppThreadException;

            // Published before anything else so that code reading the global instance during
            // license and settings loading sees this AppInfo.
            Cymevio.Business.Logic.AppInfo.Instance = ai;

            _appInfo = ai;
            // Only the first argument counts; with no arguments the project stays empty and the
            // last-used-file logic below may apply.
            string projectToOpen = args.Length > 0 ? args[0] : string.Empty;
            
            SetStatusInfo("Loading Application...");
            NLicenseManager.Instance().ReadLicenseInformation(ai.ProjectName, _appInfo.LicenseExtension, _appInfo.IsFreeware);
            // For this license status the app keeps starting, but the shared AppInfo is switched
            // to viewer and freeware mode.
            if (NLicenseManager.NLicenseStatus == Common.Framework.Data.NLicenseStatus.TimeOutCrackAttempt)
            {
                ai.IsViewerMode = true;
                ai.IsFreeware  = true;
            }
            SetLicInfo(NLicenseManager.LicenseInfo);
            SetCopyrightInfo(ai.Copyright);

            ConfigManager cm = new ConfigManager(_appInfo);
            try
            {
                cm.ReadSetting();
            }
            catch (Exception ex)
            {
                // A failed read is reported but does not stop startup; cm.AppSettings is used as
                // it stands after the failure.
                System.Windows.MessageBox.Show("Read Settings Error:" + ex.ToString(), "Error", MessageBoxButton.OK);
            }
            appSettings = cm.AppSettings;

            if (projectToOpen.Length == 0)
            {
                // Fills LastUsedFile only when no project was passed, the option is on, at least
                // one recent file exists and no last file is set yet.
                if (cm.AppSettings.GeneralSettings.OpenLastProject && cm.AppSettings.ProjectSettings.RecentFiles.Count > 0 && appSettings.LastUsedFile == string.Empty)
                {
                    // The newest recent file is taken to be the last entry; with three recent
                    // files this picks index 2.
                    int lastRecent = cm.AppSettings.ProjectSettings.RecentFiles.Count - 1;
                    appSettings.LastUsedFile = cm.AppSettings.ProjectSettings.RecentFiles[lastRecent].FilePath;
                }
            }
            _appInfo.ProjectFile = projectToOpen;

            try
            {
                var app = new Application();
                MainFrame = new MainFrame(_appInfo, cm);
                // Blocks until the main window's application exits, so SaveSetting below runs only
                // at shutdown.
                app.Run(MainFrame);
            }
            catch (Exception mfe)
            {
                // Shows the inner exception when there is one, since that is usually the actual
                // failure behind a wrapping exception.
                var ex= mfe.InnerException != null ? mfe.InnerException : mfe;
                System.Windows.MessageBox.Show("MainFrame Load Error:" + ex.ToString(), "Error", MessageBoxButton.OK);
            }

            // Runs after a normal exit and also after a load error has been shown.
            cm.SaveSetting();
        }

        static System.Collections.Generic.IList<Type> GetTypesInNamespace(Assembly assembly, string nameSpace)
        {
            // Ordinal comparison makes the match exact and case-sensitive; types in nested
            // namespaces are not included.
            return assembly.GetTypes().Where(t => String.Equals(t.Namespace, nameSpace, StringComparison.Ordinal)).ToList();
        }

        /// <summary>
        /// Created only by ShowSplashScreen.
        /// </summary>
        static SplashScreenWpf ss;
        public static AppSettings appSettings;

        public static void SetStatusInfo(string msg)
        {
            if (!_appInfo.ShowSplashScreenDialog)
                return;
            ss.SetInfo(msg);
        }

        public static void SetLicInfo(string msg)
        {
            if (!_appInfo.ShowSplashScreenDialog)
                return;
            ss.SetLicInfo(msg);
        }
        public static void SetCopyrightInfo(string msg)
        {
            if (!_appInfo.ShowSplashScreenDialog)
                return;
            ss.SetCopyright(msg);
        }


        /// <summary>
        /// The parameter hides the static field of the same name, so this check uses the argument
        /// rather than the stored AppInfo.
        /// </summary>
        public static void ShowSplashScreen(AppInfo _appInfo)
        {
            if (!_appInfo.ShowSplashScreenDialog)
                return;

            ss = new SplashScreenWpf(_appInfo);
            ss.SetInfo("Loading Application...");
            ss.Show();
        }

        public static void CloseSplashScreen()
        {
            if (!_appInfo.ShowSplashScreenDialog)
                return;

            ss.Close();
        }

        static void AppThreadException(object source, System.Threading.ThreadExceptionEventArgs e)
        { HandleException(e.Exception); }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
                HandleException((Exception)e.ExceptionObject);
            else HandleException(new Exception("Unknown Exception!"));
        }

        /// <summary>
        /// Answering Yes ends the process with exit code 1; any other answer returns and lets the
        /// application continue.
        /// </summary>
        static void HandleException(Exception exp)
        {
            string ReplyEmailAddress = "";
            string ApplicationVersion = _appInfo.AppTitle + " " + _appInfo.Version;

            UnhandledExceptionDialog ued = new UnhandledExceptionDialog(_appInfo.AppTitle, exp, ApplicationVersion, ReplyEmailAddress);
            ued.OnSendExceptionClick += ued_OnSendExceptionClick;
            if (ued.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                Environment.Exit(1);
        }

        static void ued_OnSendExceptionClick(object sender, UnhandledExceptionDialog.SendExceptionClickEventArgs args)
        {
            try
            {
                // The report combines the machine name, license info, user name and exception
                // text, each on its own line.
                string msg = "\nMachineName:" + Environment.MachineName +
                    "\nLicenseInfo:" + NLicenseManager.LicenseInfo +
                    "\nUserName:" + Environment.UserName +
                    "\n\nException:" + args.ExceptionMsg;

                MsgHelper.SendMsg(null, "Exception:" + args.ExceptionTitle, msg);
            }
            catch { }
        }

        public static void OnStartup(StartupEventArgs e)
        {

        }
    }
}
