/*
 * Exports MongoDB collections on a background worker and pages the data twice. SelectAndExportData
 * reads each collection in pages of options.PagingCount documents as DataTree slices.
 * ExportDataTable splits each slice again and writes every sub-page to its own file through an
 * exporter from DataExportFactory. The steps pass state through the shared options object
 * (FilePath, CurrentStart, SliceCount, ObjectDataToExport) rather than through parameters, so
 * ExportDataTable relies on SelectAndExportData having set those values. Every loop checks
 * backWorker.CancellationPending; on cancel it sets eargs.Cancel and returns, skipping the later
 * collections and pages.
 */
namespace Cymevio.Database.Logic.Export
{
    using System;
    using global::Cymevio.Database.Enterprise.Export;
    using Cymevio.Common.IO;
    using Cymevio.Common.Utility;
    using global::Cymevio.Database.Provider;
    using System.Collections.Generic;
    using global::Cymevio.Database.Provider.Util;
    using System.ComponentModel;
    using global::Cymevio.Database.Objects;
    using global::Cymevio.Database.Reporting;
    using global::Cymevio.Database.Shared.Settings;

    public class MongoDataExportManager : DataExportManager
    {
        protected override void ExportMultipleData(DatabaseProvider provider, DataExportOptions options, DoWorkEventArgs eargs)
        {
            string fileExt = DataExportHelper.GetExportFileExtension(options.ExportType);
            foreach (DbObject dbo in options.Tables)
            {
                if (backWorker.CancellationPending)
                {
                    eargs.Cancel = true;
                    return;
                }
                // Only when several collections go to separate files is options.FilePath replaced,
                // by a path in FolderPath built from the collection name combined with a date-time
                // stamp and the export extension.
                if (!options.ExportToDbFile && options.MultipleExport)
                {
                    backWorker.ReportProgress(10, "Exporting Collection " + dbo.Name + "...");
                    string filePath = FileUtility.GetFilePath(options.FolderPath, FileUtility.CombineFileNameWithDateTime(dbo.Name, fileExt));
                    options.FilePath = filePath;
                }
                SelectAndExportData(provider, options, dbo, eargs);
            }
        }

        protected override void SelectAndExportData(DatabaseProvider provider, DataExportOptions options, DbObject dbo, DoWorkEventArgs eargs)
        {
            long colRowCount = provider.GetRowCountAsLong(dbo.QualifiedName);

            // The keys of the step map are start offsets and its values are page sizes, as the
            // loop below reads them.
            Dictionary<int,int> computedSteps = provider.ComputeSelectStepsAsLong(colRowCount, options.PagingCount);
            String tableName = dbo.QualifiedName;
            int v = 1;
            foreach (int start in computedSteps.Keys)
            {
                if (backWorker.CancellationPending)
                {
                    eargs.Cancel = true;
                    return;
                }
                int pageCount = computedSteps[start];
                // Progress rises in integer steps up to 90; with 4 pages it reports 22, 45, 67 and
                // 90.
                int percent = (v * 90) / computedSteps.Keys.Count;
                backWorker.ReportProgress(percent, string.Format("Exporting Collection '{0}'",tableName));
                options.CurrentStart = start;
                // SliceCount holds the number of pages for the collection; ExportDataTable
                // multiplies it by its own step count.
                options.SliceCount = computedSteps.Count;
                DataTree slice = provider.ExecuteQueryAsDataTree(dbo, start, pageCount);
                options.ObjectDataToExport = slice;
                ExportDataTable(provider, options, dbo, eargs);
                ++v;
                // Once the slice is written it is emptied, before the next page is read.
                slice.Clear();
            }
        }

        protected override void ExportDataTable(DatabaseProvider provider, DataExportOptions options, DbObject dbo, DoWorkEventArgs eargs)
        {
            var export = DataExportFactory.CreateExporter(provider, options);
            export.Delimeters(options.Seperator, options.Encloser);
            export.NULLValue = options.NullValue;


            var conv = new BsonDocumentToDataSetConverter();
            try
            {
                DataTree tree = options.ObjectDataToExport;
                Dictionary<int, int> computedSteps = provider.ComputeSelectStepsAsLong(tree.Items.Count, options.PagingCount);
                // Total is the number of pages per collection times the number of sub-pages per
                // slice; 3 slices split into 2 each give 6, and the total goes with start and
                // count to GetFilePath.
                int total = options.SliceCount * computedSteps.Count;

                string actualPath = options.FilePath;

                // With multiple export the file name is rebuilt from FolderPath and the slice's
                // table name, and the FilePath set earlier is not used.
                if (options.MultipleExport)
                {
                    actualPath = System.IO.Path.Combine(options.FolderPath, tree.TableName) + "." + Cymevio.Database.Enterprise.Export.DataExportHelper.GetExportFileExtension(options.ExportType);

                }

                foreach (int start in computedSteps.Keys)
                {
                    if (backWorker.CancellationPending)
                    {
                        eargs.Cancel = true;
                        return;
                    }
                    var count = computedSteps[start];
                    backWorker.ReportProgress(10, string.Format("Exporting Collection '{0}' data from {1} to {2}...", tree.TableName, start, count));
                    var filepath = GetFilePath(actualPath, options, start, count, total);
                    backWorker.ReportProgress(20, "Exporting Collection to file://" + filepath.Replace(" ", "%20") + "");
                    List<object> subItems = Cymevio.Database.Provider.Util.SqlUtil.SliceList(tree.Items, start, count);
                    // Html and JSON exporters get the raw documents; every other type first has
                    // them converted into a DataTable named after the slice.
                    if (options.ExportType == DataExportType.Html || options.ExportType == DataExportType.JSON)
                    {
                        export.StartDataExport(options.ObjectDataToExport, filepath, options.Encoding);
                        backWorker.ReportProgress(30, string.Format("Exporting Collection '{0}'...%30", tree.TableName));
                        export.DoExport(export, options.ExportType, tree.TableName, subItems, start, count, options.WriteHeader, options.NullValue);
                    }
                    else
                    {
                        var subdatatable = conv.ConvertToDataTable(subItems, options.ObjectDataToExport.TableName);
                        export.StartDataExport(subdatatable, options.WriteHeader, filepath, options.Encoding);
                        backWorker.ReportProgress(30, string.Format("Exporting Collection '{0}'...%30", options.ObjectDataToExport.TableName));
                        export.DoExport(provider, options, export, options.ExportType, dbo, subdatatable, start, count, options.WriteHeader, options.NullValue);
                    }

                    // Each sub-page's file is finished and closed before the next one starts.
                    export.FinishDataExport(); export.CloseFile();

                    string ss = dbo != null ? dbo.Name : "";
                    backWorker.ReportProgress(100, string.Format("Exporting Collection '{0}'...%100", ss));
                }
            }
            finally
            {
                // Runs even on cancel or error: the converter's data set is disposed and a final
                // newline progress message is sent.
                conv.MainDataSet.Dispose();
                backWorker.ReportProgress(100, "\n");
            }
        }
    }
}
