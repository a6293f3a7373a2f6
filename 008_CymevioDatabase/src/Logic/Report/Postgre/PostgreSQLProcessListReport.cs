using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
	/// <summary>
	/// Represents a "show processlist" report.
	/// </summary>
	public class PostgreSQLProcessListReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public PostgreSQLProcessListReport()
		{
			ReportName = "Process List Report";
			Description = "Shows the process list";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet ret = new DataSet();

			// pg_stat_activity has one row per server process, and the columns depend on the
			// server version. The hint object is ignored.
			DataTable dtbl = provider.ExecuteQuery("select * from pg_stat_activity");
			ret.Tables.Add(dtbl);
			return ret;
		}
	}
}
