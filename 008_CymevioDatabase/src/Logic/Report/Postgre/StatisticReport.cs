using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
	/// <summary>
	/// Reports table data statistics.
	/// </summary>
	public class StatisticReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public StatisticReport()
		{
			ReportName = "Statistic Report";
			Description = "Reports table data statistics.";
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

			// Only the catalog schemas are excluded. Statistics exist only for columns that have
			// been analysed, so an empty table is normal.
			DataTable dtbl = provider.ExecuteQuery("select * from pg_stats where schemaname NOT IN ('pg_catalog', 'information_schema')");
			ret.Tables.Add(dtbl);
			return ret;
		}
	}
}
