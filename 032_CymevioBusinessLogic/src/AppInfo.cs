/*
 * Holds the application's configuration as one shared, lazily created instance: display switches,
 * module and command lists, product strings, icons, and the current project name and file. Most
 * members are plain fields or auto-properties. The one piece of behaviour is that assigning
 * AppName builds ApplicationDataFolder from the user's application-data folder, CompanyName and
 * AppName, and creates that directory on disk. Because the folder is computed at that moment,
 * CompanyName has to be set before AppName, and changing it afterwards does not move the folder.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Cymevio.Business.Logic
{
    public class AppInfo
    {
        /// <summary>
        /// Creates a default instance on first read if none has been set. Assigning null makes the
        /// next read build a fresh default instance rather than return null.
        /// </summary>
        public static AppInfo Instance
        {
            get
            {
                if (appInfo == null)
                {
                    appInfo = new AppInfo();
                }
                return appInfo;
            }
            set
            {
                appInfo = value;
            }
        }
        public bool ShowAppTitle { get; set; } = true;
        public bool AddDefaultDataConnection { get; set; } = false;
        public bool EnableSlider { get; set; } = false;
        public List<BaseModule> ModuleList
        {
            get
            {
                return _ModuleList;
            }
            set
            {
                _ModuleList = value;
            }
        }
        public List<BaseAppCommand> Commands
        {
            get
            {
                return _Commands;
            }
            set
            {
                _Commands = value;
            }
        }

        public List<string> UnvisibleModules
        {
            get
            {
                return _unvisModules;
            }
            set
            {
                _unvisModules = value;
            }
        }

        public string ProjectFilterExt
        {
            get
            {
                return _projectFilterExt;
            }
            set
            {
                _projectFilterExt = value;

            }
        }
        public bool ShowProjectExplorer { get; set; } = true;
        public bool ShowDatabaseExplorer { get; set; } = true;
        public bool ShowAppCenter { get; set; } = true;

        /// <summary>
        /// XmlSerializer skips this property; the serialized colour is AppColorAsStr, and nothing
        /// in this class converts between the two. Until a colour is assigned the backing object is
        /// null, so the getter falls back to SlateBlue.
        /// </summary>
        [XmlIgnore]
        public System.Windows.Media.Color AppColor { get { return appColor is System.Windows.Media.Color ? (System.Windows.Media.Color)appColor : Colors.SlateBlue; } set { appColor = value; } }
        private object appColor; // object, so that AppInfo loads where WPF is absent (Mono)
        public string AppColorAsStr { get; set; } = "#3399ff";
        /// <summary>
        /// Builds the path as &lt;ApplicationData&gt;\CompanyName\AppName with backslash
        /// separators, e.g. &lt;ApplicationData&gt;\Cymevio Software\MyApp for AppName "MyApp". It
        /// creates the folder, including missing parents, only if it does not exist yet. This runs
        /// on every AppName assignment, so an empty AppName gives a path ending in a backslash
        /// under the company folder.
        /// </summary>
        private void Init()
        {
            ApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + this.CompanyName + "\\" + this.AppName;
            if (!Directory.Exists(ApplicationDataFolder))
            {
                Directory.CreateDirectory(ApplicationDataFolder);
            }
        }

        public System.IO.Stream ProjectFileAsStream { get; set; }


        public string AppId = "";
        public string CompanyName = "Cymevio Software";
        public string ApplicationDataFolder = "";
        public string AppTitle = "";
        public string Copyright = "Copyright © Cymevio Software";
        public string HelpFile = "";
        public string HomePage = "https://www.vendor.example";
        public string LicenseExtension = "";
        public bool LoadModules = true;
        public string Modules = "";
        public bool AddModulesToMenuBar = true;
        public string StartDashboardModules = "Dashboards";
        public string ProjectFilterOpen = "";
        public string ProjectFilterSave = "";
        public string SupportMail = "support@vendor.example";
        public string UpdateUrl = "https://www.vendor.example/download/versioninfo.xml";
        public string DefaultStoreUrl = "";
        public string Version = "";
        public bool ShowFreemimButton = true;
        public bool ShowHelpButton = true;
        public bool ShowSplashScreenDialog = true;
        public System.Drawing.Icon AppIcon = null;
        public System.Drawing.Image InfoLogo = null;
        public bool LoadDbListOnConnection = false;
        public bool OpenEditorOnConnection = false;
        public bool PopulateTablesOnConnection = false;
        public bool IsViewerMode = false;
        public bool IsFreeware = false;
        public bool LoadFromExe = false;

        public bool StartDashboardShow = false;

        public System.Drawing.Image SplashLogo = null;
        /// <summary>
        /// Static backing field for Instance, shared across the process.
        /// </summary>
        private static AppInfo appInfo;
        public AppInfo()
        {
        }
        private string _AppName = string.Empty;
        public string AppName
        {
            get
            {
                return _AppName;
            }
            set
            {
                // The name is stored before Init runs because Init reads AppName to build the
                // folder path; in the other order the path would use the previous name.
                _AppName = value;
                Init();
            }
        }
        private List<BaseModule> _ModuleList = new List<BaseModule>();
        private List<BaseAppCommand> _Commands = new List<BaseAppCommand>();

        private List<string> _unvisModules = new List<string>();
        private string _projectFilterExt = "";
        private List<ProviderType> Providers = new List<ProviderType>();
        public string ProjectName = "";
        public string ProjectFile = "";
    }
}
