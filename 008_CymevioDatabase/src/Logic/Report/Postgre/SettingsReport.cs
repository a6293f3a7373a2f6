using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
	/// <summary>
	/// Represents Settings in PostgreSQL
	/// </summary>
	public class SettingsReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public SettingsReport()
		{
			ReportName = "Settings Report";
			Description = "Provides access to run-time parameters of the  PostgreSQL server.";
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

			// All run-time parameters are returned as they are; the hint object is ignored and no
			// filtering or renaming happens.
			DataTable dtbl = provider.ExecuteQuery("select * from pg_settings");
			ret.Tables.Add(dtbl);
			return ret;
		}
	}
}
