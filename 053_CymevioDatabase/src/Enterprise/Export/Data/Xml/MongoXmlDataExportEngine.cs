using System.Data;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
    /// <summary>
    /// XML export of a MongoDB collection: each document is a &lt;Document&gt; element, as in the
    /// script export.
    /// </summary>
    public class MongoXmlDataExportEngine : XmlDataExportEngine
    {
        public MongoXmlDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
        }

        public override void CellParentStart(DataTable table, string tag)
        {
            textWriter.Write("<Document>\n");
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
            textWriter.Write("</Document>\n");
        }
    }
}
