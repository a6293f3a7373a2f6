using System.Data;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
    /// <summary>
    /// The second XML format: the ADO.NET DataSet XML of the table with its inline schema, so the
    /// column types travel with the data.
    /// </summary>
    public class Xml2ExportEngine : BaseDataExportEngine
    {
        public Xml2ExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".xml";
        }

        public override void DoExport(DatabaseProvider provider, DataExportOptions options, BaseDataExportEngine export, DataExportType expType, DbObject dbo, DataTable dataTable, int start, int count, bool writeHeader, string defaultValue)
        {
            dataTable.WriteXml(textWriter, XmlWriteMode.WriteSchema);
            textWriter.Flush();
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }
    }
}
