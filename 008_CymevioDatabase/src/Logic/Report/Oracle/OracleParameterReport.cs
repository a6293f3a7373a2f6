using System.Data;


using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Reports the Oracle database parameters.
	/// </summary>
	public class OracleParameterReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleParameterReport()
		{
			ReportName = "Parameter Report";
			Description = "Reports the Oracle database parameters.";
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
			// The provider's table is added without a copy, unlike most Oracle reports here.
			DataTable tab = provider.ExecuteQuery("select * from v$parameter");

			result.Tables.Add(tab);

			return result;
		}
	}
}
