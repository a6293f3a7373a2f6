using System.Data;
using System.Linq;
using Cymevio.Database.Enterprise.Export.Data.Xml;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Picks the engine that writes a script export (SQL, JQL, JSON or XML) for a provider.
    /// </summary>
    public static class ScriptExportFactory
    {
        public static BaseDataExportEngine CreateExporter(ScriptExportSettings options, DatabaseProvider provider)
        {
            if (options.ExportFormat == ExportFileFormat.JQL || options.JqlDataExport)
                return new JqlExportEngine(provider, options);
            if (options.ExportFormat == ExportFileFormat.JSON || options.JsonDataExport)
                return JsonDataExportFactory.CreateExporter(provider, options);
            if (options.ExportFormat == ExportFileFormat.XML || options.XmlDataExport)
                return new XmlDataExportEngine(provider, options);
            if (options.ExportFormat == ExportFileFormat.SQLite)
                return new SQLiteFileExportEngine(provider, options);
            switch (provider.ProviderType)
            {
                case ProviderType.Oracle:
                    return new OracleSqlExportEngine(provider);
                case ProviderType.DB2:
                    return new DB2SqlExportEngine(provider);
                case ProviderType.Postgre:
                    return new PostgreSqlExportEngine(provider);
                case ProviderType.SQLite:
                    return new SQLiteSqlExportEngine(provider, options);
                default:
                    return new BaseSqlExportEngine(provider, options);
            }
        }

        /// <summary>
        /// The SQL data writer the backup export (049) uses: one INSERT per line, which the backup
        /// import runs line by line.
        /// </summary>
        public static DataExportEngine CreateExporter(DatabaseProvider provider)
        {
            return new SqlInsertExportEngine(provider);
        }

        private class SqlInsertExportEngine : DataExportEngine
        {
            private readonly BaseSqlValueFormatter sqlFormatter;

            public SqlInsertExportEngine(DatabaseProvider provider)
                : base(provider, new ScriptExportSettings { ExportType = DataExportType.SQL })
            {
                fileExtension = ".sql";
                sqlFormatter = new BaseSqlValueFormatter(provider, options);
            }

            public override void CellParentStart(DataTable table, string tag)
            {
                string columns = string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => provider.QuoteObjectName(c.ColumnName)));
                Write("INSERT INTO " + tag + " (" + columns + ") VALUES (");
            }

            public override void WriteValue(object value, string tag, System.Type dataType, object defaultValue, bool lastField)
            {
                Write(sqlFormatter.FormatValue(null, value, tag, dataType, defaultValue, lastField, options.ExportCultureInfo, provider.GetDateTimeFormat()));
                if (!lastField)
                    Write(", ");
            }

            public override void CellParentEnd(DataTable table, string tag)
            {
                Write(");" + System.Environment.NewLine);
            }
        }
    }
}
