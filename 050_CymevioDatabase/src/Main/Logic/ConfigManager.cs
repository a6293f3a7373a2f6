/*
 * Keeps the application's settings under the user's roaming application data folder, first copying
 * files over from an older folder name. The constructor copies the old files, sets the report
 * settings path, makes sure the folder exists and passes AppSettings.xml to the base class's
 * LoadStorage. ReadSetting and SaveSetting rely on that loaded storage, so they are used after
 * construction.
 */
using Cymevio.Common.Framework.Core;
using Cymevio.Database.Main.Data.Settings;
using System;
using System.IO;
using System.Linq;

namespace Cymevio.Database.Main.Logic
{
    public class ConfigManager : StorageManager
    {
        /// <summary>
        /// Older folder name; the constructor copies its files into ApplicationDataFolder.
        /// </summary>
        public static string ApplicationDataFolder_Old = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Cymevio Software\Database Manager";
        public static string ApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Cymevio Software\Database Master";
        /// <summary>
        /// Static, so each new ConfigManager sets it again to the same path inside
        /// ApplicationDataFolder.
        /// </summary>
        public static string reportSettingsPath = string.Empty;


        AppSettings appSettings = new AppSettings();
        public AppSettings AppSettings
        {
            get { return appSettings; }
            set { appSettings = value; }
        }

        string configFilePath = string.Empty;
        string settingFilePath = string.Empty;
        public ConfigManager():base("DefaultStorage")
        {
            // try to copy files from the old data folder
            if (Directory.Exists(ApplicationDataFolder_Old))
            {
                // Errors are swallowed so that a failed copy never stops construction.
                try
                {
                    Directory.CreateDirectory(ApplicationDataFolder);
                    var files = Directory.GetFiles(ApplicationDataFolder_Old);
                    foreach (var file in files)
                    {
                        string targetFile = Path.Combine(ApplicationDataFolder, Path.GetFileName(file));
                        // Files already in the new folder are left as they are, so an old copy
                        // never overwrites newer data.
                        if (!File.Exists(targetFile))
                        {
                            try
                            {
                                File.Copy(file, targetFile, false);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            reportSettingsPath = ApplicationDataFolder + "\\StiSettings.xml";

            if (!Directory.Exists(ApplicationDataFolder))
            {
                Directory.CreateDirectory(ApplicationDataFolder);
            }
            string settingFilePath = Path.Combine(ApplicationDataFolder, "AppSettings.xml");
            LoadStorage(settingFilePath);
        }
        public void ReadSetting()
        {
            // Looks up by the Id of the current settings object; when nothing is stored, the
            // defaults stay in place.
            var setting = GetData<AppSettings>(AppSettings.Id);
            if (setting != null)
            {
                AppSettings = setting;
            }
        }
        public void SaveSetting()
        {
            // The settings are stored before SaveStorage runs, so the save includes them.
            StoreData<AppSettings>(AppSettings);
            SaveStorage();
        }

    }
}
