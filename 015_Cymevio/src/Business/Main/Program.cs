/*
 * Configures and starts the desktop application. It enables WinForms visual styles, then builds an
 * AppInfo holding the app's names, version, plugin assembly list, project-file filters and update
 * endpoints. It shows the splash screen with that AppInfo before creating the built-in modules, so
 * the splash is up while they are constructed. It then adds the modules to appInfo.ModuleList in a
 * fixed order and passes appInfo and the command-line arguments to AppStart.StartMain.
 */
using System;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Business.Logic.Base;
using Cymevio.Database.Main;
using Cymevio.App.Shell;

namespace Cymevio.Business.Main
{
	internal static class Program
	{
		public const string AppName = "BizApp Studio";

		public const string AppTitle = "BizApp Studio 2026";

		public const string Version = "26.0.0.";

		/// <summary>
		/// Holds whatever AppStart.MainFrame returns when this class's static fields are
		/// initialized.
		/// </summary>
		static readonly MainFrame mainFrame = AppStart.MainFrame;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main( string[] args )
		{ 
			if( args.Length > 0 )
			{
				string sFile = args[0];
			}

			// Both WinForms settings must be applied before any window is created, so they come
			// ahead of the splash screen.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			AppInfo appInfo = new AppInfo
			{
				IsFreeware = false  , 

				AppName = AppName , 

				AppTitle = AppTitle , 

				Version = Version + CommonInfo.BuildVersion ,

				AddDefaultDataConnection = true ,

				EnableSlider = true ,

				ShowAppTitle = false ,

				SplashLogo = Images.BizAppStudioLogo , 
				
				Modules = "Cymevio.Business.Charting.Main.dll|Cymevio.Business.Reporting.Main.dll|Cymevio.Business.Web.Main.dll|Cymevio.Business.DataSet.Main.dll|Cymevio.Dashboard.Main.dll|Cymevio.Business.Table.Main.dll|Cymevio.Business.Search.Main.dll|Cymevio.Business.Editing.Main.dll" ,
				
				ShowSplashScreenDialog = true , 
				
				AppIcon = Images.AppStudio , 

				ShowHelpButton = false ,

				LicenseExtension = "bizlic" ,

				ProjectFilterExt = ".bizapp" ,

				ProjectFilterSave = "BizApp File (*.bizapp)|*.bizapp" ,

				ProjectFilterOpen = "BizApp File (*.bizapp)|*.bizapp" ,

				AppId = "win_bizappstudio.vendor.example" ,

				UpdateUrl = "https://vendor.example/download/versioninfo.xml" ,

				HomePage = "https://vendor.example/products/bizapp-studio/" ,
				
				DefaultStoreUrl = "https://vendor.example/store/AppStore.xml"

			};

			AppStart.ShowSplashScreen( appInfo );

			// The data-source modules share the "Data" ribbon menu and "Data Source" bar and set
			// AddToMenuBar to false; only the advanced search module below sets it to true, under
			// its own ribbon menu.
			appInfo.ModuleList.Add( new TableModule { AddToMenuBar = false , BeginGroup = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new CollectionModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new DocumentModule { AddToMenuBar = false , BeginGroup = false ,RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new ViewModule { AddToMenuBar = false,  RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new SProceduresModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new SProcedureExecuterModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new FunctionsModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new FunctionExecuterModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new DbSchemaInfoModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new TopicsModule { AddToMenuBar = false , RibbonMenuName = "Data" , RibbonBarName = "Data Source" } );
			appInfo.ModuleList.Add( new Cymevio.Database.Data.Search.AdvancedSearchModule{ AddToMenuBar = true , RibbonMenuName = "SEARCH" , RibbonBarName = "Data Search" } );
			appInfo.ModuleList.Add( new DataExportImportModule() );

			// The static menu name is assigned before the ScriptsModule instance is created, and
			// it matches that instance's RibbonMenuName.
			ScriptsModule.Menu_Name = "Query";
			appInfo.ModuleList.Add( new ScriptsModule { RibbonMenuName = "Query" } );
			appInfo.ModuleList.Add( new CSharpModule() );
			// Called last so StartMain receives the complete module list.
			AppStart.StartMain( appInfo , args );

		}
	}
}
