using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Reports the Oracle version information.
	/// </summary>
	public class OracleHostReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleHostReport()
		{
			ReportName = "Host Version Report";
			Description = "Reports the Oracle version information.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet ds = new DataSet("DatabaseReport");
			DataTable dt;

			dt = new DataTable("DatabaseReport");
			dt.Columns.Add("Version");
			ds.Tables.Add(dt);

			try
			{
				// The connection is opened explicitly, and the finally block closes it even if the
				// query throws.
				provider.ForceOpenConnection();

				string sqlcmd = "select * from v$version";

				// Only the first column of each v$version row is kept, as text, in the single
				// "Version" column.
				foreach (DataRow dataRow in provider.ExecuteQuery(sqlcmd).Rows)
				{
					DataRow row = dt.NewRow();
					row[0] = dataRow[0].ToString();
					dt.Rows.Add(row);
				}
			}
			finally
			{
				provider.ForceCloseConnection();
			}

			return ds;
		}

		/// <summary>
		/// This helper expects a two-column table and a non-null scalar; a null result throws when
		/// converted to text.
		/// </summary>
		private void AddDataRow(DatabaseProvider provider, DataTable data, string pro, string sqlCmd)
		{

			object tmpObj = provider.ExecuteScaler(sqlCmd);

			DataRow row = data.NewRow();
			row[0] = pro;
			row[1] = tmpObj.ToString();

			data.Rows.Add(row);
		}
	}
}
