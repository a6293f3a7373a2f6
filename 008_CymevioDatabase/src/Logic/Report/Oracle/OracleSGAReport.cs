using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the information about the SGA parameters.
	/// </summary>
	public class OracleSGAReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleSGAReport()
		{
			ReportName = "SGA Report";
			Description = "Shows the information about the SGA parameters.";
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

			string sqlcmd = "SELECT * FROM V$SGA";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy is what is renamed and added, which keeps the provider's table out of this
			// DataSet.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			dt.TableName = "SGA";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
