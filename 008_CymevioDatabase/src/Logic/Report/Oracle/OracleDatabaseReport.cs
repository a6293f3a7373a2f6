using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows what database you are login plus lots of information about the database such as controlfile information. 
	/// </summary>
	public class OracleDatabaseReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleDatabaseReport()
		{
			ReportName = "Database Report";
			Description = "Shows what database you are login plus lots of information about the database such as controlfile information.";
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

			string sqlcmd = "SELECT * FROM V$DATABASE";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy keeps the provider's table out of this DataSet; a DataTable can belong to
			// only one DataSet.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			// "Database" names the single table in the returned set.
			dt.TableName = "Database";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
