namespace Cymevio.Database.Logic.Export
{
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Shared.Settings;

    /// <summary>
    /// Writes the exported tables into a SQLite database file at the chosen path: each table is
    /// created from its first page's columns and every page's rows are inserted; script text is
    /// not written.
    /// </summary>
    public class SQLiteFileExportEngine : BaseDataExportEngine
    {
        private readonly HashSet<string> created = new HashSet<string>();
        private DatabaseProvider target;

        public SQLiteFileExportEngine(DatabaseProvider provider, ScriptExportSettings options) : base(provider, options)
        {
        }

        public override void OpenFile(string filePath, Encoding encoding)
        {
            fileFullPath = filePath;
            target = ProviderFactory.CreateProvider(ProviderType.SQLite, "Data Source=" + filePath + ";");
            target.Connect(target.ConnectionString);
        }

        internal override void ExportTableData(DatabaseProvider provider, DataTable dataTable, DbObject dbo, DataExportOptions options)
        {
            if (created.Add(dbo.Name))
                target.CreateTable(dbo.Name, dataTable);
            target.InsertData(dataTable, dbo.Name, null);
        }

        public override void CloseFile()
        {
            if (target != null)
                target.Disconnect();
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }
    }
}
