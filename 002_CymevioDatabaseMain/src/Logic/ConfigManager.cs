/*
 * Keeps AppSettings in a storage file inside a per-user application data folder. The constructor
 * builds the folder path, sets the shared report settings path, creates the folder if needed and
 * loads the storage file. ReadSetting then swaps in the stored settings when a stored copy exists,
 * and SaveSetting writes the current settings back.
 */
namespace Cymevio.Database.Main.Logic
{
    using global::Cymevio.Common.Framework.Core;
    using global::Cymevio.Common.Framework.Data;
    using global::Cymevio.Database.Main.Data.Settings;
    using System;
    using System.IO;

    public class ConfigManager : StorageManager
    {
        public string ApplicationDataFolder;
        private string recentFile;
        private string recentFolder;
        /// <summary>
        /// Static, so each new ConfigManager overwrites it with a path inside its own data folder.
        /// </summary>
        public static string reportSettingsPath = string.Empty;
        private AppSettings mySettings;

        public ConfigManager()
        {
            this.ApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ResourceStrings.FeatureGate.mxD30LM2K(35506);
            this.recentFile = string.Empty;
            this.recentFolder = string.Empty;
            this.mySettings = new AppSettings();
            reportSettingsPath = this.ApplicationDataFolder + ResourceStrings.FeatureGate.mxD30LM2K(35576);
            if (!Directory.Exists(this.ApplicationDataFolder))
            {
                Directory.CreateDirectory(this.ApplicationDataFolder);
            }
            string str = Path.Combine(this.ApplicationDataFolder, ResourceStrings.FeatureGate.mxD30LM2K(35612));
            // Loading happens here, so GetData in ReadSetting has data to search only after
            // construction completes.
            base.LoadStorage(str);
        }

        public AppSettings AppSettings
        {
            get
            {
                return this.mySettings;
            }
            set
            {
                this.mySettings = value;
            }
        }

        public void ReadSetting()
        {
            // Looks up by the Id of the default settings; if nothing is stored under it, the
            // defaults from the constructor stay in place.
            AppSettings data = base.GetData<AppSettings>(this.AppSettings.Id);
            if (data != null)
            {
                this.AppSettings = data;
            }
        }

        public void SaveSetting()
        {
            // The settings are stored first and the file is written second; calling SaveStorage
            // alone would not include the current settings.
            base.StoreData<AppSettings>(this.AppSettings);
            base.SaveStorage();
        }
    }
}
