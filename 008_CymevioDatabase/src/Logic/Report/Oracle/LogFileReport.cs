using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the information about the log files.
	/// </summary>
	public class LogFileReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public LogFileReport()
		{
			ReportName = "Log File Report";
			Description = "Shows the information about the log files.";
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

			string sqlcmd = "SELECT * FROM V$LOGFILE";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy lets the table be renamed to "LogFile" without touching the provider's
			// result.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			dt.TableName = "LogFile";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
