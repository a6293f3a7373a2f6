using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Displays a list of replication slaves currently registered with the master.
	/// </summary>
	public class SlaveReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public SlaveReport()
		{
			ReportName = "Slave Host Report";
			Description = "Displays a list of replication slaves currently registered with the master.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// The helper in the base class runs the statement and wraps the result.
			return GetReportDataSetBySql(provider, "SHOW SLAVE HOSTS");
		}
	}
}
