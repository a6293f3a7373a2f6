/*
 * Exports each data table it is given as its own report file in the chosen document format.
 * StartDataExport only records the target file name, so it must run before the first DoExport or
 * that name is empty. Each DoExport converts the table through the provider-aware converter, puts
 * it in a DataSet and cleans its name. It then hands both to a report manager, which is built with
 * the path of a settings XML file in the user's application-data folder. A counter shared across
 * calls gives later tables their own file names.
 */
namespace Cymevio.Database.Logic.Export.Data
{
    using System;
    using System.Data;
    using System.IO;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Reporting;
    using Cymevio.Database.Enterprise.Converter.NetDataSet;
    using Cymevio.Common.Framework;

    /// <summary>
    /// Exporter engine to export data using common exporting method
    /// </summary>
    /// 
    public class CommonDataExportEngine : BaseDataExportEngine
    {
        DataSet ds = null;

        private DataSetConverterManager dataSetConverter = new DataSetConverterManager();

        private ReportManager repManager;

        /// <summary>
        /// Number of the next export; it starts at 1 so the first file keeps the plain name.
        /// </summary>
        private int counter = 1;

        private string fileName = string.Empty;

        private string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cymevio Software\\Shared\\Config\\StiSettings.xml");

        public CommonDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            repManager = new ReportManager(filePath);
        }

        public override void StartDataExport(DataTable dataTable, bool writeHeader, string fileName, System.Text.Encoding encoding)
        {
            this.fileName = fileName;
        }

        public override void FinishDataExport(DataTable dataTable)
        {
        }

        /// <summary>
        ///  Writes all table data with chosen export format
        /// </summary>
        public override void DoExport(DatabaseProvider provider, DataExportOptions options, BaseDataExportEngine export, DataExportType expType, DbObject dbo, DataTable dataTableOrig, int start, int count, bool writeHeader, string defaultValue)
        {
            DataTable dataTable = dataSetConverter.ConvertToDataTable(provider, dataTableOrig);

            // A DataTable can belong to only one DataSet, and adding it to a second one throws, so
            // an owned table is exported with its existing DataSet, sibling tables included.
            if (dataTable.DataSet == null)
            {
                ds = new DataSet();
                ds.Tables.Add(dataTable);
            }
            else
            {
                ds = dataTable.DataSet;
            }

            // Spaces and dots both become underscores, e.g. "dbo.Order Items" becomes
            // "dbo_Order_Items".
            string tabName = dataTable.TableName.Replace(' ', '_');

            tabName = tabName.Replace('.', '_');
            dataTable.TableName = tabName;

            // If the file name has no dot the suffix is appended at the end of the name.
            int fileextpos = fileName.LastIndexOf('.');
            if (fileextpos < 0)
            {
                fileextpos = fileName.Length;
            }
            string tabFilePath = fileName;

            // From the second table on, the counter goes before the extension: with "out.pdf" the
            // third call writes "out_3.pdf", and with "out" it writes "out_3".
            if (counter > 1)
            {
                tabFilePath = fileName.Substring(0, fileextpos) + "_" + counter.ToString() + fileName.Substring(fileextpos);
            }

            ReportExportFormat repExp = ReportExportFormatConverter.GetExportFormat(expType);
            bool openAfter = true;

            // The three Excel formats pass openAfter as false; every other format passes true.
            if (repExp == ReportExportFormat.Excel2007 || repExp == ReportExportFormat.Excel || repExp == ReportExportFormat.ExcelXml)
            {
                openAfter = false;
            }

            var report = new FlatTableReport();
            report.Provider = provider;
            repManager.ExportReport(report, ds, repExp, options.DocExportSettings, tabFilePath, "", "", openAfter);
            counter++;
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }

    }

}
