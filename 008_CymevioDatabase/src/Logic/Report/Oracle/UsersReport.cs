using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the users that are in the database password file. 
	/// </summary>
	public class UsersReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public UsersReport()
		{
			ReportName = "Users Report";
			Description = "Shows the users that are in the database password file.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet ds = new DataSet();
			DataTable dt;

			string sqlcmd = "SELECT * FROM V$PWFILE_USERS";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy is renamed "Users" and added; the original query table is not changed.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			dt.TableName = "Users";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
