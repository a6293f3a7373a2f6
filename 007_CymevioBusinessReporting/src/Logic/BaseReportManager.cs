/*
 * Loads Stimulsoft report templates from files, streams or project items, attaches DataSets to
 * them and lists the tables a template uses. Each LoadReport overload ends in one of the two
 * three-argument forms. These forms choose a loader by extension, turn on CacheAllData, and keep
 * the report on the instance's report member as well as returning it. Datasets pass through
 * ConvertDataSet, which adapts them to a database provider when one is given, before
 * RegisterDataSet adds them under their own DataSetName. Derived managers report progress by
 * calling FireReportViewerEvent, which raises OnReportView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Objects;

using Cymevio.Business.Data.Base;

namespace Cymevio.Business.Reporting.Logic
{ 

    /* -------------------------------------------------------------------- */
    public partial class BaseReportManager
    { 
        /// <summary>
        /// Shared by every ConvertDataSet call on this instance.
        /// </summary>
        private readonly DataSetConverterManager dataSetConverter = new DataSetConverterManager();  
        /// <summary>
        /// Both service fields stay null unless the two-argument constructor is used; derived
        /// managers use ims for their error dialogs.
        /// </summary>
        internal IMessageService ims = null;
        internal IProjectService ips = null;

        /// <summary>
        /// Only this constructor loads the engine license. The service constructor does not, so
        /// with that constructor the license must already be set, as ReportConfig.InitConfig does.
        /// </summary>
        public BaseReportManager()
        {
            // load license
            ReportConfig.LoadLicense(); 
        }

        public BaseReportManager(IProjectService ips, IMessageService ims)
        { 
            this.ips = ips;
            this.ims = ims;
        } 

        /// <summary>
        /// Subscribers receive a percentage and a status message; ReportManager sends 50, 80 and
        /// 100.
        /// </summary>
        public event ReportViewerHandler OnReportView;
        public delegate void ReportViewerHandler(object sender, int percent, string msg); 

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void FireReportViewerEvent(int percent, string msg)
        {
            if (OnReportView != null)
                OnReportView(this, percent, msg);
        } 

        /// <summary>
        /// Checks existence first, so a missing file gives a clear exception. The file name becomes
        /// the report name (e.g. 'Sales.mrt' from 'C:\r\Sales.mrt'), and an empty template password
        /// is used.
        /// </summary>
        public StiReport LoadReport(string reportFullPath)
        {
            if (!File.Exists(reportFullPath)) 
                throw new Exception(string.Format("Report file '{0}' doesn't exists.", reportFullPath));
             
            string reportName = Path.GetFileName(reportFullPath); 
            return LoadReport(reportName, reportFullPath, ""); 
        }

        /// <summary>
        /// Loads with an empty template password.
        /// </summary>
        public StiReport LoadReport(string repName, Stream reportStream)
        { 
            return LoadReport(repName, reportStream, ""); 
        } 

        /// <summary>
        /// Prefers the item's in-memory stream; only when that is null does it read from FullPath,
        /// which must then exist.
        /// </summary>
        public StiReport LoadReport(ProjectItem item)
        {
            if (item.DataAsStream != null)
                return LoadReport(item.Name, item.DataAsStream);

            return LoadReport(item.FullPath);
        }

        /// <summary>
        /// A null dataset is ignored. With synchDS the report dictionary is synchronized after
        /// registration, so its data sources match the registered tables.
        /// </summary>
        public void RegisterDataSet(StiReport report, DataSet dataSet, bool synchDS)
        { 
            if (dataSet == null)
                return; 

            if (dataSet != null)
                report.RegData(dataSet.DataSetName, dataSet);

            if (synchDS)
                report.Dictionary.Synchronize();
        }

        public List<DbObject> GetTableList(StiReport report)
        {
            List<DbObject> tableObjects = new List<DbObject>();
            // A 'DataSourceItems' meta tag takes precedence. When present, the list comes only
            // from it and the report's data sources are not examined; e.g. 'Orders;;Customers;'
            // gives Orders and Customers, since empty entries are dropped.
            StiMetaTag tags = report.MetaTags["DataSourceItems"];
            if (tags != null)
            {
                string[] tabNames = tags.Tag.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in tabNames)
                {
                    tableObjects.Add(new SourceData(s, string.Empty));
                }
                return tableObjects;
            }

            // Otherwise only table sources are kept, and only those whose NameInSource has
            // 'MainDataSet' before its first dot; they are listed by their report-side Name. E.g.
            // 'MainDataSet.Orders' qualifies, while 'Orders' or 'Other.Orders' do not, and the
            // comparison is case-sensitive.
            foreach (StiDataSource source in report.DataSources)
            { 
                // Only StiDataTableSource entries are considered; any other kind gives null
                // here and is skipped.
                StiDataTableSource tSource = source as StiDataTableSource; 
                if (tSource == null)
                    continue;
                int index = tSource.NameInSource.IndexOf('.');
                if (index != -1)
                { 
                    if (index != -1 && tSource.NameInSource.Substring(0, index).Equals("MainDataSet"))
                        tableObjects.Add(new SourceData(source.Name, string.Empty));
                }
            }

            return tableObjects;
        }

        /// <summary>
        /// Without a provider the same DataSet object is returned, not a copy.
        /// </summary>
        public DataSet ConvertDataSet(DatabaseProvider provider, DataSet dataSet)
        { 
            if (provider == null)
                return dataSet;

            return dataSetConverter.ConvertDataSet(provider, dataSet);
        }

        public StiReport LoadReport(string reportName, string reportFullPath, string tempatePassword)
        {
            StiReport report = new StiReport();  
            // The loader is chosen by case-insensitive extension: .mrt plain, .mrx encrypted with
            // the password, .mrz packed. A .dll is read as a compiled report assembly, and that
            // report replaces the instance created above. Any other extension is loaded as a plain
            // template.
            if (reportFullPath.EndsWith(".mrt", StringComparison.OrdinalIgnoreCase))
                report.Load(reportFullPath);
            else if (reportFullPath.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase))
                report.LoadEncryptedReport(reportFullPath, tempatePassword); 
            else if (reportFullPath.EndsWith(".mrz", StringComparison.OrdinalIgnoreCase))
                report.LoadPackedReport(reportFullPath); 
            else if (reportFullPath.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                report = StiReport.GetReportFromAssembly(reportFullPath);
            else
                report.Load(reportFullPath);
 
            // ReportFile is set only in this path-based form; the name also serves as alias.
            report.ReportFile = reportFullPath;
            report.ReportName = reportName;
            report.ReportAlias = reportName;
            report.CacheAllData = true; 
            this.report = report;
            return report;
        }

        public StiReport LoadReport(string reportName, Stream reportStream, string tempatePassword)
        {
            StiReport report = new StiReport();  

            // A null or empty stream yields a blank report that still gets the name and caching
            // settings.
            if (reportStream != null && reportStream.Length > 0)
            { 
                // Rewinds first, since a stream already read would otherwise load from its current
                // position.
                reportStream.Seek(0, SeekOrigin.Begin);

                // The extension comes from reportName, so the name must carry it, e.g.
                // 'Sales.mrx'.
                if (reportName.EndsWith(".mrt", StringComparison.OrdinalIgnoreCase))
                    report.Load(reportStream); 
                else if (reportName.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase))
                    report.LoadEncryptedReport(reportStream, tempatePassword); 
                else if (reportName.EndsWith(".mrz", StringComparison.OrdinalIgnoreCase))
                    report.LoadPackedReport(reportStream); 
                else if (reportName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                    report = StiReport.GetReportFromAssembly(reportStream); 
                else
                {
                    reportStream.Position = 0;
                    report.Load(reportStream);
                }                
            }

            report.ReportName = reportName;
            report.ReportAlias = reportName;
            report.CacheAllData = true; 
            this.report = report;
            return report;
        }

        /// <summary>
        /// Always returns an empty password with cancel set to false.
        /// </summary>
        public string GetTemplatePassword(Control parent, string templatePath, out bool cancel)
        { 
            string password = string.Empty;
            cancel = false;

            bool encrypted = templatePath.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase);
            return password;
        } 
    } 
}
