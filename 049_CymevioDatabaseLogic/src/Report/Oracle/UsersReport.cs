/*
 * Reads Oracle's V$PWFILE_USERS view, the users listed in the password file, copies the result,
 * and returns the copy as a table named Users; the hint object is not read.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class UsersReport : ReportData
    {
        public UsersReport()
        {
            ReportName = "Users Report";
            Description = "Shows the users that are in the database password file.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$PWFILE_USERS";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // dt now refers to the copy, which is the table that is renamed and added.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "Users";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
