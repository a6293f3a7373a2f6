/*
 * Entry point for the desktop application. It sets Windows Forms rendering defaults, then builds
 * one AppInfo holding branding, project file filters, module loading and explorer options. It
 * shows the splash screen with that AppInfo, adds an editing module to its module list, and passes
 * the same object with the command-line arguments to AppStart.StartMain. Any exception that
 * escapes startup is shown in a message box with its full text.
 */
using Cymevio.App.Shell;
using Cymevio.Business.Editing.Module;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using System;
using System.Windows.Forms;

namespace Cymevio.Database.Main
{
	internal static class Program
	{
		private static MainFrame mainFrame = AppStart.MainFrame;

		public const string AppTitle = "Database Master 2026";
		public const string AppName = "Database Master";

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				// Both calls must run before any window is created, so they come before the splash
				// screen.
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				AppInfo appInfo = new AppInfo
				{
					IsFreeware = false,
					AppColorAsStr = "#FFB447",
					AppName = AppName,
					AppTitle = AppTitle,
					Version = "26.0.0.0126",
					SplashLogo = Images.DatabaseMasterSplash,
					LoadDbListOnConnection = true,
					ShowFreemimButton = true,
					Modules = "Cymevio.Database.Win.dll",
					ProjectFilterExt = ".dmproj",
					AppIcon = Images.DatabaseManager,
					ProjectFilterSave = "Project File (*.dmproj)|*.dmproj",
					ProjectFilterOpen = "Project File (*.dmproj)|*.dmproj",
					HelpFile = "DatabaseMasterUserManual.pdf",
					LicenseExtension = "dmlic",
					PopulateTablesOnConnection = true,
					LoadModules = true,
					ShowProjectExplorer = true,
					ShowDatabaseExplorer = true,
					ShowAppTitle = false,
					AppId = "YOUR_APP_ID",
					UpdateUrl = "https://vendor.example/download/versioninfo.xml",
					HomePage = "https://vendor.example/products/database-master",
					DefaultStoreUrl = "https://vendor.example/store/DMStore.xml",
				};
				AppStart.ShowSplashScreen(appInfo);

				// Added before StartMain, so the editor module is in the list that StartMain
				// receives.
				appInfo.ModuleList.Add(new EditingModule
				{
					RibbonMenuName = "Editor"
				});

				AppStart.StartMain(appInfo, args);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
	}
}
