/*
 * Oracle report that returns the rows of V$PWFILE_USERS, the users listed in the password file.
 * The rows are returned as a copied table named Users inside a new data set; the hint object is
 * not used.
 */
using System.Data;

using Cymevio.Common.Util;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class UsersReport : ReportData
    {

        #region Constructors

        public UsersReport()
        {
            ReportName = "Users Report";
            Description = "Shows the users that are in the database password file.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();
            DataTable table = provider.ExecuteSelect("SELECT * FROM V$PWFILE_USERS");
            table = DataTableUtil.CopyDataTableAndData(table);
            table.TableName = "Users";
            ds.Tables.Add(table);
            return ds;
        }

        #endregion
    }

}
