/*
 * Reports SQL Server database properties by running sp_helpdb, for all databases or for the one
 * named by the hint, and returns the result in a DataSet and table both named "DatabaseReport".
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerDatabaseReport : ReportData
    {
        public SQLServerDatabaseReport()
        {
            this.ReportName = "Database Report";
            this.Description = "Reports database properties and settings.";
        }

        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            string sql = "exec sp_helpdb" ;
            // With no hint, sp_helpdb runs without arguments. Otherwise the hint is quoted, with
            // single quotes doubled, as the database name.
            if (hintobj!=null)
                sql = string.Format("exec sp_helpdb '{0}'", Convert.ToString(hintobj).Replace("'", "''"));

            DataSet dstSQL = new DataSet("DatabaseReport");
            DataTable tblSQL = provider.ExecuteQuery(sql);
            // The table is renamed before it is added to the DataSet.
            tblSQL.TableName="DatabaseReport";
            dstSQL.Tables.Add(tblSQL);

            return dstSQL;

        }


    }
}
