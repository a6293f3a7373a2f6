using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the instance information
	/// </summary>
	public class OracleInstanceReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleInstanceReport()
		{
			ReportName = "Instance Report";
			Description = "Shows the instance information";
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

			string sqlcmd = "select * from v$instance";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy is what gets renamed and added, so the provider's table is left unchanged.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			dt.TableName = "Instance";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
