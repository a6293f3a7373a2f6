using System.Data;

using Cymevio.Database.Provider;

using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports table information.
	/// </summary>
	public class MySqlTableReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public MySqlTableReport()
		{
			ReportName = "Table Report";
			Description = "Reports table information.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet result = new DataSet("TableReport");

			// get column info from table
			DataTable tab = provider.ExecuteQuery("SHOW /*!32332 FULL */ COLUMNS FROM " + hintobj);
			tab.TableName = "TableReport";
			result.Tables.Add(tab);

			return result;
		}


	}
}
