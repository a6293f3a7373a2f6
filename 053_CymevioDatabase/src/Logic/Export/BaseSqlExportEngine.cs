using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Writes table data as an SQL script: one INSERT statement per row, on one line.
    /// </summary>
    public class BaseSqlExportEngine : BaseDataExportEngine
    {
        public BaseSqlExportEngine(DatabaseProvider provider)
            : this(provider, new ScriptExportSettings { ExportType = DataExportType.SQL })
        {
        }

        public BaseSqlExportEngine(DatabaseProvider provider, ScriptExportSettings options)
            : base(provider, options)
        {
            fileExtension = ".sql";
            // Values are always written as SQL literals, whatever export type the options carry.
            formater = new BaseSqlValueFormatter(provider, options);
        }

        public override void CellParentStart(DataTable table, string tag)
        {
            string columns = string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => provider.QuoteObjectName(c.ColumnName)));
            Write("INSERT INTO " + tag + " (" + columns + ") VALUES (");
        }

        public override void WriteValue(DbColumn dbcol, object value, string tag, Type type, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
            Write(formater.FormatValue(dbcol, value, tag, type, defaultValue, lastField, cultureInfo, dateTimeFormat));
            if (!lastField)
                Write(", ");
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
            Write(");" + Environment.NewLine);
        }
    }
}
