using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Displays status information about the server's storage engines.
	/// </summary>
	public class EnginesReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public EnginesReport()
		{
			ReportName = "Storage Engines Report";
			Description = "Displays status information about the server's storage engines.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet set = new DataSet();
			DataTable tab = provider.ExecuteQuery("SHOW ENGINES");

			set.Tables.Add(tab);

			return set;
		}
	}
}
