using System.IO;

using Cymevio.Business.Logic;
using Cymevio.Common.Framework.Core;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider.Data;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// Keeps AppSettings in the AppStorage store loaded from AppSettings.xml in the application
    /// data folder; as IConfigService it keeps named values there (e.g. "PythonExePath").
    /// </summary>
    public class ConfigManager : StorageManager, IConfigService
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

        /// <summary>
        /// The value stored under the key; empty when there is none.
        /// </summary>
        public string GetValue(string key)
        {
            var kv = AppSettings.Values.Find(v => v.Key == key);
            return kv != null ? (string)kv.Value : string.Empty;
        }

        public void SetValue(string key, string value)
        {
            AppSettings.Values.RemoveAll(v => v.Key == key);
            AppSettings.Values.Add(new KeyValueData { Key = key, Value = value });
        }

        public void SaveSetting()
        {
            StoreData(AppSettings);
            SaveStorage();
        }
    }
}
