using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports the values of MySQL system variables.
	/// </summary>
	public class VeriablesReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public VeriablesReport()
		{
			ReportName = "Variables Report";
			Description = "Reports the values of MySQL system variables.";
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

			DataTable tab = provider.ExecuteQuery("SHOW VARIABLES");
			result.Tables.Add(tab);

			return result;
		}
	}
}
