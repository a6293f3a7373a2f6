using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports MySQL server status information.
	/// </summary>
	public class StatusReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public StatusReport()
		{
			ReportName = "Status Report";
			Description = "Reports MySQL server status information.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// The versioned comment runs GLOBAL only on servers at 5.0.2 or later. Older servers
			// ignore it and return the default scope.
			return GetReportDataSetBySql(provider, "SHOW /*!50002 GLOBAL */ STATUS");
		}
	}
}
