using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Reports the status of parallel servers.
	/// </summary>
	public class ThreadListReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public ThreadListReport()
		{
			ReportName = "Thread Report";
			Description = "Reports the status of parallel servers.";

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

			string sqlcmd = "SELECT * FROM V$THREAD";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy gets the "Thread" name and goes into the DataSet; the provider's result is
			// left as it was.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			dt.TableName = "Thread";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
