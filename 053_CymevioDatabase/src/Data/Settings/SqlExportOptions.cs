using System.Globalization;
using System.Text;

namespace Cymevio.Database.Data.Settings
{
    /// <summary>
    /// Settings for an SQL export: what content to write, how databases and tables are created, the
    /// encoding and the target file.
    /// </summary>
    public class SqlExportOptions
    {
        private DbOptions dbExportOptions;
        private string databaseName = string.Empty;
        /// <summary>
        /// Data export is on by default, while structure, regions and comments start off.
        /// </summary>
        private bool exportData = true;
        private TableOptions tableExportOptions;

        /// <summary>
        /// Instantiates the export options with regions, structure export and comments turned off.
        /// </summary>
        public SqlExportOptions()
        {
            AddRegions = false;
            ExportDbStructure = false;
            ExportTableStructure = false;
            AddComments = false;
        }

        /// <summary>
        /// Export Culture info. This allow us to pass along exporting standards if needed.
        /// </summary>
        public CultureInfo ExportCultureInfo { get; set; }

        /// <summary>
        /// Detremines if comments should be added to SQL export.
        /// </summary>
        public bool AddComments { get; set; }

        /// <summary>
        /// Determines if the table structure should be included in the export.
        /// </summary>
        public bool ExportTableStructure { get; set; }

        /// <summary>
        /// Determines if the data should be included in the export.
        /// </summary>
        public bool ExportData
        {
            get => exportData;
            set => exportData = value;
        }

        /// <summary>
        /// If null or string.empty no database will be set on the export.
        /// </summary>
        public string DatabaseName
        {
            get => databaseName;
            set => databaseName = value;
        }

        /// <summary>
        /// Determines if a Db structure should be included in the export.
        /// </summary>
        public bool ExportDbStructure { get; set; }

        /// <summary>
        /// Determines if the SQL file should include regions.
        /// </summary>
        public bool AddRegions { get; set; }

        /// <summary>
        /// SQL export format
        /// </summary>
        public ExportContent SqlExport { get; set; } = ExportContent.Both;

        /// <summary>
        /// Specified how tables should be handled when exported.
        /// </summary>
        public TableOptions TableExportOptions
        {
            get => tableExportOptions;
            set => tableExportOptions = value;
        }

        /// <summary>
        /// Specifies how databases should be handled when exported.
        /// </summary>
        public DbOptions DbExportOptions
        {
            get => dbExportOptions;
            set => dbExportOptions = value;
        }

        /// <summary>
        /// The encoding to use while exporting the file
        /// </summary>
        public Encoding ExportEncoding = Encoding.UTF8;

        /// <summary>
        /// The file path of the export file if any.
        /// </summary>
        public string FilePath = string.Empty;

        /// <summary>
        /// Specifies how the database will be handled while exporting.
        /// </summary>
        public enum DbOptions
        {
            /// <summary>
            /// Will create the database using a CREATE DATABASE statement
            /// </summary>
            CreateDb,

            /// <summary>
            /// Will create the database using a CREATE DATABASE IF NOT EXISTS statement
            /// </summary>
            CreateDbIfNotExist,

            /// <summary>
            /// Will drop the database first (DROP DATABASE {0}) and then create it using a CREATE DATABASE statement.
            /// </summary>
            DropFirstDb
        }


        /// <summary>
        /// Specifies the content that will be generated in the export
        /// </summary>
        public enum ExportContent
        {
            Data,
            Structure,
            Both
        }

        /// <summary>
        /// Specifies how tables should be handled while exporting.
        /// </summary>
        public enum TableOptions
        {
            /// <summary>
            /// Will create the table using a CREATE TABLE statement.
            /// </summary>
            Create,

            /// <summary>
            /// The sql generated will add the 'IF not exist' to the generated Create Table sql statements.
            /// </summary>
            CreateIfNotExist,

            /// <summary>
            /// Wille create a DROP TABLE {0} statement before the create table sql statement is generated.
            /// </summary>
            DropFirst
        }
    }
}
