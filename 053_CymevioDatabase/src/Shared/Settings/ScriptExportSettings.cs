/*
 * Serializable options for script export that extend the data export options. They hold flags for
 * creating or dropping the database and tables, for choosing data, structure or both, and for
 * output kinds such as JSON, XML or SQL data. Members are plain fields or simple properties with
 * no checks, so callers read values exactly as set. Defaults are a data-and-structure SqlExport,
 * the CreateDb and Create options, and no regions, comments or structure export.
 */
namespace Cymevio.Database.Shared.Settings
{
    using System;
    using Cymevio.Database.Logic.Export;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Shared.Logic.Export;

    /// <summary>
    /// This is the main setting for this tool, It will include other sub setting not listed in current file
    /// </summary>
    [Serializable]
    public class ScriptExportSettings : DataExportOptions
    {
        // -------export sql options
        public bool CreateDb;
        public bool CreateDbIfNecessary;
        public bool CreateTable;
        public bool CreateTableIfNecessary;
        public int EncodingIndex;
        public int CultureIndex;
        private string databaseName = string.Empty;
        public bool ExportData;
        private bool exportData = true;
        public bool ExportDbStructure = false;
        /// <summary>
        /// Indicate the export format for generic exporting
        /// </summary>
        public Cymevio.Database.Logic.Export.ExportFileFormat ExportFormat { get; set; } = ExportFileFormat.None;

        public string FilePath = string.Empty;
        public bool ExportTableStructure = false;
        public bool FirstDropDb;
        public bool FirstDropTable;
        public bool ExportInsertScript;

        // export data as JSON

        public bool JsonDataExport;

        // export data as Xml file
        public bool XmlDataExport;
        public bool JqlDataExport;
        public bool SqlDataExport;

        public ScriptExportSettings()
        {
            AddRegions = false;
            ExportDbStructure = false;
            ExportTableStructure = false;
            AddComments = false;
        }

        /// <summary>
        /// Sql content
        /// </summary>
        public enum ExportContent
        {
            Data,
            Structure,
            Both,
            /// <summary>
            /// The upper-case names are aliases with the same values, so DATA_ONLY == Data;
            /// ToString on such a value may return either name, so compare values, not strings.
            /// </summary>
            DATA_ONLY = Data, TABLESTRUCTURE = Structure, DATA_AND_STRUCTURE = Both
        }

        public bool AddComments { get; set; }

        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        /// <summary>
        /// new DbOptions() yields the zero value, CreateDb.
        /// </summary>
        private DbOptions dbExportOptions = new DbOptions();

        public bool AddRegions { get; set; }

        private ExportContent sqlExport = ExportContent.Both;
        public ExportContent SqlExport
        {
            get { return sqlExport; }
            set { sqlExport = value; }
        }

        private TableOptions tableExportOptions = new TableOptions();
        public TableOptions TableExportOptions
        {
            get { return tableExportOptions; }
            set { tableExportOptions = value; }
        }

        /// <summary>
        /// Database options
        /// </summary>
        public enum DbOptions
        {
            CreateDb = 0,
            CreateDbIfNotExist = 1,
            DropFirstDb = 2,
            /// <summary>
            /// Aliases again share values, e.g. IF_NECESSARY equals CreateDbIfNotExist (1); the
            /// explicit numbers fix these values when the enum is stored as an int.
            /// </summary>
            CREATE_DB = CreateDb, IF_NECESSARY = CreateDbIfNotExist, FIRST_DROP_DB = DropFirstDb
        }

        /// <summary>
        /// Table options
        /// </summary>
        public enum TableOptions
        {
            Create = 0,
            CreateIfNotExist = 1,
            DropFirst = 2,
            /// <summary>
            /// IF_NECESSARY also exists in DbOptions; both equal 1 but belong to different enums,
            /// so neither converts to the other implicitly.
            /// </summary>
            CREATE_TABLE = Create, IF_NECESSARY = CreateIfNotExist, FIRST_DROP_TABLE = DropFirst
        }

        public DbOptions DbExportOptions
        {
            get { return dbExportOptions; }
            set { dbExportOptions = value; }
        }
    }
}
