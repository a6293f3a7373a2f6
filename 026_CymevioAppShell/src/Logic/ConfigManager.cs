using System.IO;

using Cymevio.Business.Logic;
using Cymevio.Common.Framework.Core;
using Cymevio.Common.Framework.Data;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// Keeps AppSettings in the AppStorage store loaded from AppSettings.xml in the application
    /// data folder.
    /// </summary>
    public class ConfigManager : StorageManager
    {
        private string settingFilePath = string.Empty;

        private AppSettings appSettings = new AppSettings();

        public ConfigManager(AppInfo ai) : base("AppStorage")
        {
            settingFilePath = ai.ApplicationDataFolder + "\\AppSettings.xml";
            var fileName = Path.Combine(ai.ApplicationDataFolder, "AppSettings.xml");
            LoadStorage(fileName);
        }


        public AppSettings AppSettings
        {
            get { return appSettings; }
            set { appSettings = value; }
        }

        /// <summary>
        /// Stored settings replace the defaults only when present, so a first run keeps a new
        /// AppSettings.
        /// </summary>
        public void ReadSetting()
        {
            var settings = GetData<AppSettings>(AppSettings.Id);
            if (settings != null) AppSettings = settings;
        }

        public void SaveSetting()
        {
            StoreData(AppSettings);
            SaveStorage();
        }
    }
}
