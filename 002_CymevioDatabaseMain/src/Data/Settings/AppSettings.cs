/*
 * Holds the application's saved settings: a recent-files list and several settings sections, each
 * of which the constructor fills with a fresh default so none starts out null. The Id comes from a
 * fixed lookup key, and ConfigManager.ReadSetting uses that Id to find the stored copy. DeepClone
 * copies the whole object graph by a binary serialization round trip.
 */
namespace Cymevio.Database.Main.Data.Settings
{
    using global::Cymevio.Common.Framework.Data;
    using global::Cymevio.Common.Framework.Settings;
    using global::Cymevio.Database.Data.Settings;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializable is required by the BinaryFormatter in DeepClone, and every object reachable
    /// from here must also be serializable for the copy to succeed.
    /// </summary>
    [Serializable, XmlRoot("AppSetings")]
    public class AppSettings : BaseStorageData
    {
        /// <summary>
        /// Starts empty; the setter accepts any list, including null, and keeps the reference it is
        /// given.
        /// </summary>
        private List<string> lastUsedFilesValue;
        private ProjectConfig project;
        private GeneralSettings generalSettings;
        private EditorSettings editorSettings;
        private SqlExportSettings sqlExportSettings;
        private PackageExportSettings packageExportSettings;
        private VisualizerSettings vissettings;

        public AppSettings()
        {
            this.lastUsedFilesValue = new List<string>();
            this.project = new ProjectConfig();
            this.generalSettings = new GeneralSettings();
            this.editorSettings = new EditorSettings();
            this.sqlExportSettings = new SqlExportSettings();
            this.packageExportSettings = new PackageExportSettings();
            this.vissettings = new VisualizerSettings();
            // Every new instance gets the Id from the same lookup call, which lets a stored copy
            // be matched back to these settings.
            base.Id = new Guid(ResourceStrings.FeatureGate.mxD30LM2K(35646));
        }

        /// <summary>
        /// The getter returns the live list, so callers that change it change these settings
        /// directly.
        /// </summary>
        public List<string> LastUsedFiles
        {
            get
            {
                return this.lastUsedFilesValue;
            }
            set
            {
                this.lastUsedFilesValue = value;
            }
        }

        public ProjectConfig ProjectSettings
        {
            get
            {
                return this.project;
            }
            set
            {
                this.project = value;
            }
        }

        public GeneralSettings GeneralSettings
        {
            get
            {
                return this.generalSettings;
            }
            set
            {
                this.generalSettings = value;
            }
        }

        public EditorSettings EditorSettings
        {
            get
            {
                return this.editorSettings;
            }
            set
            {
                this.editorSettings = value;
            }
        }

        /// <summary>
        /// Category groups this property under a heading when it is shown in a property grid.
        /// </summary>
        [Category("SqlExport")]
        public SqlExportSettings SqlExportSettings
        {
            get
            {
                return this.sqlExportSettings;
            }
            set
            {
                this.sqlExportSettings = value;
            }
        }

        [Category("PackageExport")]
        public PackageExportSettings PackageExportSettings
        {
            get
            {
                return this.packageExportSettings;
            }
            set
            {
                this.packageExportSettings = value;
            }
        }

        [Category("Visualizer")]
        public VisualizerSettings VisSettings
        {
            get
            {
                return this.vissettings;
            }
            set
            {
                this.vissettings = value;
            }
        }

        /// <summary>
        /// Writes this object to a memory stream and reads it back, so the list and every nested
        /// settings section are new objects that share nothing with the original. The result is
        /// typed as object, so callers must cast it to AppSettings.
        /// </summary>
        public object DeepClone()
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, this);
                    // Rewinds to the start; without this, Deserialize would begin reading at the
                    // end of the written data.
                    stream.Position = 0L;
                    return formatter.Deserialize(stream);
                }
            }
            catch (Exception)
            {
            }
            // Any exception during the round trip, such as a member that cannot be serialized,
            // ends up here, and the caller gets null instead of a copy.
            return null;
        }
    }
}
