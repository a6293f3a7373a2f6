using System;

namespace Cymevio.Database.Enterprise.Settings
{
    /// <summary>
    /// Serializable base for saved settings; holds the last folder used for browsing, import or
    /// export.
    /// </summary>
    [Serializable]
    public class BaseSettings
    {
        /// <summary>
        /// Gets or Sets the last used path. 
        /// This path should indicate the path as used, when
        /// browsing, searching, import or export directories.
        /// </summary>
        public string LastUsedPath
        {
            get { return lastUsedPath; }
            set { lastUsedPath = value; }
        }
        private string lastUsedPath = string.Empty;
    }

    [Serializable]
    public class PackageExportSettings : BaseSettings
    {
    }

    /// <summary>
    /// Saved checkbox state for the SQL export dialog; EncodingIndex is a list position.
    /// </summary>
    [Serializable]
    public class SqlExportSettings : BaseSettings
    {
        public bool CreateDb;
        public bool CreateDbIfNecessary;
        public bool CreateTable;
        public bool CreateTableIfNecessary;
        public int EncodingIndex;
        public bool ExportData;
        public bool ExportDbStructure;
        public bool ExportTableStructure;
        public bool FirstDropDb;
        public bool FirstDropTable;
    }
}
