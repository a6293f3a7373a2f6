/*
 * Imports JSON by installing a JsonToDataSetReader as the reader. The reader calls JsonSubResult
 * with batches of JSON documents, and each document is inserted through the provider.
 */
using Cymevio.Common.Framework;
using Cymevio.Database.Enterprise.Import.Xml;
using Cymevio.Database.Logic.Import;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cymevio.Database.Enterprise.Import
{
    public class JsonImportManager : BaseTextImportManager
    {
        public JsonImportManager(ILocalizationProvider locProvider, string logFile) : base(locProvider, logFile)
        {
            // Replaces the XmlToDataSetReader that the base constructor set up.
            importService = new JsonToDataSetReader();
        }

        public override void JsonSubResult(string tableName, List<string> results)
        {
            int i = 1;
            int percent = 1;
            ProgressInfo send = new ProgressInfo
            {
                InfoMsg = string.Format("Import:'{0}' Items:{1}", tableName, results.Count)
            };
            this.importWorker.ReportProgress(percent, send);
            foreach (string Json in results)
            {
                try
                {
                    // success and error are passed by ref, so the provider updates the shared
                    // counters that LogImportFinished later adds up.
                    string result = this.provider.InsertJsonData(Json, tableName, ref this.success, ref this.error, this.options.ErrorLimit);
                    // Integer percent of the items done: with 4 items the reports are 25, 50, 75
                    // and 100.
                    percent = i * 100 / results.Count;
                    this.importWorker.ReportProgress(i * 100 / results.Count, new ProgressInfo
                    {
                        LogMsg = result
                    });
                }
                catch (Exception ex)
                {
                    // A failed item is reported and skipped, and the loop goes on with the next
                    // one.
                    Exception innerEx = ex.InnerException != null ? ex.InnerException : ex;
                    this.importWorker.ReportProgress(10, new ProgressInfo
                    {
                        ErrorMsg = ex.Message + " " + innerEx.Message
                    });
                }
                i++;
            }
        }
    }
}
