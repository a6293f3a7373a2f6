using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
	/// <summary>
	/// Reports table information.
	/// </summary>
	public class PostgreTableReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public PostgreTableReport()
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
			// Single quotes are doubled so the name stays inside the SQL literal. A null hint
			// formats as an empty name, which matches no table and gives an empty result.
			string tableName = hintobj == null ? null : hintobj.ToString().Replace("'", "''");
			// System tables and the catalog schemas are excluded, so asking for a name that starts
			// with "pg_" returns no rows.
			string sql = string.Format("select * from pg_tables where tablename not like 'pg_%' and schemaname NOT IN ('pg_catalog', 'information_schema') and tablename='{0}'", tableName);

			DataSet result = new DataSet();

			// The provider's table is added directly with no copy, so it must not already belong
			// to another DataSet.
			DataTable tbl = provider.ExecuteQuery(sql);

			result.Tables.Add(tbl);

			return result;
		}
	}
}
