using Cymevio.Database.Provider;
using Cymevio.Database.Enterprise.Export.Data.Xml;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Factory Method pattern to produce the correct exporter engine to use
    /// according to the export options. 
    /// </summary>
    public class DataExportFactory
    {
        /// <summary>
        /// CSV and CSV2 share CsvExport and differ only through options.ExportType in WriteHeader.
        /// Any type not listed falls through to CommonDataExportEngine.
        /// </summary>
        public static BaseDataExportEngine CreateExporter(DatabaseProvider provider, DataExportOptions options)
        {
            switch (options.ExportType)
            {
                case DataExportType.HTML: return new HtmlDataExportEngine(provider, options);
                case DataExportType.XSD: return new XsdExportEngine(provider, options);
                // XML delegates to its own factory, which picks the concrete engine.
                case DataExportType.XML: return XmlDataExportFactory.CreateExporter(provider, options);
                case DataExportType.XML2: return new Xml2ExportEngine(provider, options);
                case DataExportType.CSV: return new CsvExport(provider, options);
                case DataExportType.CSV2: return new CsvExport(provider, options);
            }
            return new Cymevio.Database.Logic.Export.Data.CommonDataExportEngine(provider, options);
        }
    } // End class
} // End namespace
