/*
 * SQL Server report that runs sp_spaceused for the table named by the hint, doubling single quotes
 * in the name so it stays inside the quoted literal; a null hint throws on ToString.
 */
using System;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerTableReport : ReportData
    {
        public SQLServerTableReport()
            : base()
        {
            ReportName = "Table Report";
            Description = "Reports table information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string sql = 
            string.Format(@"exec sp_spaceused '{0}'", hintobj.ToString().Replace("'", "''"));
            return GetReportDataSetBySql(provider, sql);

        }
    }
}
