/*
 * Writes a DataTable to a .json file with Newtonsoft.Json, either as one indented JSON array or,
 * in Mongo-compatible mode, as one insert statement per row. Its DoExport replaces the base row
 * loop, so the cell hooks it leaves empty take no part.
 */
using System;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export
{
    public class DataTableJsonDataExportEngine : DataExportEngine
    {
        /// <summary>
        /// Writes DateTime values as JavaScript Date constructors instead of strings.
        /// </summary>
        private readonly JavaScriptDateTimeConverter jsdt = new JavaScriptDateTimeConverter();
        public DataTableJsonDataExportEngine(DatabaseProvider provider, DataExportOptions options) : base(provider, options)
        {
            this.fileExtension = ".json";
        }

        public override void WriteHeader()
        {
        }

        public override void WriteFooter()
        {
            base.WriteFooter();
        }
        public override void WriteValue(object value, string tag, System.Type dataType, object defaultValue, bool lastField)
        {

        }
        public override void CellParentStart(DataTable table, string tag)
        {

        }

        public override void CellParentEnd(DataTable table, string tag)
        {

        }



        public override void DoExport(DataExportEngine export, DataExportType expType, DataTable data, int start, int count, bool writeHeader, string defaultValue)
        {
            if (options.ExportMongoCompatible)
            {
                foreach (DataRow dr in data.Rows)
                {
                    // Clone copies only the schema, so each temporary table holds just this row.
                    // Its JSON is a one-element array whose brackets are trimmed, so row id 1 of
                    // table users becomes db.users.insert({"id":1});
                    var newDataTable = data.Clone();
                    newDataTable.ImportRow(dr);
                    var jsonSchema = JsonConvert.SerializeObject(newDataTable, Newtonsoft.Json.Formatting.None, jsdt);
                    jsonSchema = jsonSchema.TrimStart(new char[] { '[' });
                    jsonSchema = jsonSchema.TrimEnd(new char[] { ']' });
                    var mongoInsert = "db." + data.TableName + ".insert(" + jsonSchema + ");\n";
                    textWriter.Write(mongoInsert);

                }
            }
            else
            {
                var jsonSchema = JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented, jsdt);
                textWriter.Write(jsonSchema);
            }
            // Flushed once, after all rows are written.
            textWriter.Flush();
        }
    }
}
