/*
 * Starts the desktop application. It turns on visual styles, fills an AppInfo with the product
 * settings, shows the splash screen, registers three modules and then hands control to
 * AppStart.StartMain. The modules are created here by hand, with LoadModules set to false. They
 * are added to ai.ModuleList after the splash screen is shown but before StartMain, so the list is
 * complete when the shell starts.
 */
using Cymevio.App.Shell;

using Cymevio.Business.Logic;
using Cymevio.Business.Main;


using Cymevio.CmdRunner.Core;
using Cymevio.CmdRunner.Module;
using Cymevio.CommandRunner.Start;
using Cymevio.Common.Gui;

using Cymevio.Database.Provider;


using System;

using System.Windows.Forms;

namespace Cymevio.Business.Main
{

    static class Program
    {

        /// <summary>
        /// Public static fields, so the AppInfo below and any other code that reads Program.AppName
        /// or Program.AppTitle see the same strings.
        /// </summary>
        public static string AppTitle = "Command Runner 12";
        public static string AppName = "Cymevio Command Runner 12";
        static MainFrame mainFrame = AppStart.MainFrame;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // Both calls must run before any window is created; WinForms throws if
            // SetCompatibleTextRenderingDefault is called after that.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            AppInfo ai = new AppInfo()
            {
                IsFreeware = true,
                AppColorAsStr = "#3399dd",
                AppName = Program.AppName,
                AppTitle = Program.AppTitle,
                Modules = "*.Mainx.dll",
                Version = "12.8.614.26823",
                ShowDatabaseExplorer = false,
                LoadModules = false,
                ProjectFilterExt = "cmdproj",
                AppIcon = Cymevio.CommandRunner.Start.Images.ProcessFlow,
                ProjectFilterSave = "Command Runner Project (*.cmdproj)|*.cmdproj",
                ProjectFilterOpen = "Command Runner Project (*.cmdproj)|*.cmdproj",
                HelpFile = "CommandRunnerUserManual.pdf",
                LicenseExtension = ".cmdlic",
                UpdateUrl = "https://vendor.example/download/versioninfo.xml",
                HomePage = "https://vendor.example?product=" + AppName
            };

           // The splash screen gets the same AppInfo object that is later passed to StartMain.
           AppStart.ShowSplashScreen(ai);


            BatFileModule smo = new BatFileModule()
            {
                AddToToolBar = true
            };

            CommandListModule clm = new CommandListModule()
            {
                AddToToolBar = true
            };

            CommandRunnerModule crm = new CommandRunnerModule()
            {
                AddToToolBar = true
            };

            // The list keeps the order in which modules are added; each module's own Priority
            // (500, 500, 501) is set in its constructor.
            ai.ModuleList.Add(smo);
            ai.ModuleList.Add(clm);
            ai.ModuleList.Add(crm);


            // Command-line args are passed through unchanged.
            AppStart.StartMain(ai, args);

        }
    }
}
