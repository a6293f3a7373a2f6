using System.Data;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
    /// <summary>
    /// Writes the XML schema (XSD) of the exported table instead of its rows.
    /// </summary>
    public class XsdExportEngine : BaseDataExportEngine
    {
        public XsdExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".xsd";
        }

        public override void DoExport(DatabaseProvider provider, DataExportOptions options, BaseDataExportEngine export, DataExportType expType, DbObject dbo, DataTable dataTable, int start, int count, bool writeHeader, string defaultValue)
        {
            dataTable.WriteXmlSchema(textWriter);
            textWriter.Flush();
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }
    }
}
