using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report
{
    /// <summary>
    /// Abstraction of report, highhest degree of abstraction is Dataset
    /// </summary>
    public partial class ReportData
    {

        /// <summary>
        /// Text fields start as empty strings, so their getters return null only after null is
        /// assigned.
        /// </summary>
        private string reportName = string.Empty;
        private string desc = string.Empty;
        private bool isKeyValueReport = false;
        

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportData()
        {

        }

        /// <summary>
        /// Name of the report
        /// </summary>
        public string ReportName
        {
            get {return reportName;}
            set { reportName = value; Name = value; }
        }

        /// <summary>
        /// Short description
        /// </summary>
        public string Description
        {
            get { return desc; }
            set { desc = value; }
        }

        /// <summary>
        /// Marks the repord as key value report
        /// </summary>
        public bool IsKeyValueReport
        {
            get { return isKeyValueReport; }
            set { isKeyValueReport = value; }
        }


        /// <summary>
        /// Get DataSet for report. Each report type has own DataSet and
        /// hintobject generator
        /// This function is base. Derived descendants must implement new version
        /// which represents type of their report.
        /// </summary>
        /// <param name="provider">Database provider used in report</param>
        /// <param name="hintobj">Parameter object for report</param>
        /// <returns></returns>
        public virtual DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // The base version always returns null, so callers must handle null from reports that
            // do not override this.
            return sql == null ? null : GetReportDataSetBySql(provider, sql);
        }

        /// <summary>
        /// Retrieve result for report in DataSet format.
        /// This is generic version which accept sql queries
        /// Derived descendant can ignore this or made their own
        /// implementation if necessary.
        /// All reports are done by Logic library using sql queries,
        /// so this implementation was made WITHOUT another abstraction
        /// level (Report, ReportData)
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="sqlCmd"></param>
        /// <returns></returns>
        public DataSet GetReportDataSetBySql(DatabaseProvider provider, string sqlCmd)
        {
            // The result is a new DataSet holding exactly one table, the query result. Errors from
            // ExecuteSelect are not caught here and reach the caller.
            DataSet dataSet = new DataSet();
            DataTable table = provider.ExecuteSelect(sqlCmd);
            // ADO.NET lets a DataTable belong to only one DataSet. If the provider returns a table
            // already owned by another set, this call throws.
            dataSet.Tables.Add(table);
            
            return dataSet;
        }
    }

#if false // 049's ReportCollection is built
    /// <summary>
    /// Collection of reports
    /// </summary>
    public class ReportCollection : List<ReportData>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportCollection()
        {
        }

    }
#endif

}
