using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports database information.
	/// </summary>
	public class MySqlDatabaseReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public MySqlDatabaseReport()
		{
			ReportName = "MySQL Database Report";
			Description = "Reports database information.";
			// This flag marks the result as a key/value table produced by
			// TransformTableToKeyValueTable.
			IsKeyValueReport = true;
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// hintobj must be a non-null database name. It is joined into the SQL without quoting.
			DataSet result = new DataSet(hintobj.ToString());
			DataTable tmp = provider.ExecuteQuery("SHOW TABLE STATUS FROM " + hintobj.ToString());
			tmp.TableName = hintobj.ToString();

			DataTable tab = DataTableUtil.TransformTableToKeyValueTable(tmp);

			result.Tables.Add(tab);

			return result;
		}
	}
}
