/*
 * Writes the export data as one JSON text on the base textWriter rather than cell by cell, so the
 * header, value and row hooks are empty. A DataTree is written through its own ToJson, and a
 * DataTable is serialized by Json.NET.
 */
namespace Cymevio.Database.Logic.Export
{
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Provider.Util;
    using Newtonsoft.Json;
    using System;
    using System.Data;
    using System.Globalization;
    using Newtonsoft.Json.Linq;

    public class JsonDataExportEngine : BaseDataExportEngine
    {
        public JsonDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".json";
        }

        public override void WriteHeader()
        {
        }

        public override void WriteFooter()
        {
            base.WriteFooter();
        }

        public override void WriteValue(DbColumn dbocol, object value, string tag, Type dataType, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
        }

        public override void CellParentStart(DataTable table, string tag)
        {
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }

       
        /// <summary>
        /// Flushes right after writing so the whole JSON reaches the file before the caller
        /// finishes the export or closes the file.
        /// </summary>
        public override void DoExport(DataTree dataTree)
        {
            var fullJson = dataTree.ToJson();
            this.textWriter.Write(fullJson);
            textWriter.Flush();
        }

        public override void DoExport(DatabaseProvider provider, DataExportOptions options, BaseDataExportEngine export, DataExportType expType, DbObject dbo, DataTable data, int start, int count, bool writeHeader, string defaultValue)
        {
            // Uses the JsonSerSettings of the options argument; Json.NET writes the DataTable as
            // one array with one object per row.
            var jsonString = JsonConvert.SerializeObject(data, options.JsonSerSettings);
            this.textWriter.Write(jsonString);
            textWriter.Flush();
        }
    }
}
