using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the database all background processes and server processes.
	/// </summary>
	public class OracleProcessListReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleProcessListReport()
		{
			ReportName = "Process List Report";
			Description = "Shows the database all background processes and server processes.";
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

			// The query result is copied and renamed before ConvertDataTable runs; passing false
			// selects one of that helper's conversion modes.
			DataTable tab = DataTableUtil.CopyDataTableAndData(provider.ExecuteQuery("select * from v$process"));
			tab.TableName = "Process";
			DataTable result_tab = DataTableUtil.ConvertDataTable(tab, false);

			result.Tables.Add(result_tab);
			return result;
		}
	}
}
