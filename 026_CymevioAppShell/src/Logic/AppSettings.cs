using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Cymevio.Database.Provider.Data;
using Cymevio.Business.Logic.Data;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Settings;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// The shell's settings, kept by ConfigManager in AppSettings.xml under a fixed Id.
    /// </summary>
    [Serializable]
    public class AppSettings : BaseStorageData
    {
        public static readonly Guid SettingsId = new Guid("77910898-6ce7-4ce5-8bce-ab7b31de2d57");

        public AppSettings()
        {
            Id = SettingsId;
        }

        /// <summary>
        /// In its own XML namespace: its base (Cymevio.Database.Shared.Settings.BaseSettings) and ProjectConfig's (Cymevio.Common.Framework.Data.BaseSettings) share the type name.
        /// </summary>
        [XmlElement(Namespace = "urn:cymevio:general-settings")]
        public GeneralSettings GeneralSettings { get; set; } = new GeneralSettings();
        public ProjectConfig ProjectSettings { get; set; } = new ProjectConfig();
        public EditorSettings EditorSettings { get; set; } = new EditorSettings();

        /// <summary>
        /// Project opened at start; empty for none.
        /// </summary>
        public string LastUsedFile { get; set; } = string.Empty;

        /// <summary>
        /// Named values kept through IConfigService.
        /// </summary>
        public List<KeyValueData> Values { get; set; } = new List<KeyValueData>();
    }
}
