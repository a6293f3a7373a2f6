using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports the lists the non-temporary tables that are currently open in the table cache.
	/// </summary>
	public class OpenTablesReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OpenTablesReport()
		{
			ReportName = "Open Tables Report";
			Description = "Reports the lists the non-temporary tables that are currently open in the table cache.";

		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet result = new DataSet();
			DataTable tab = provider.ExecuteQuery("SHOW OPEN TABLES");

			result.Tables.Add(tab);

			return result;
		}
	}
}
