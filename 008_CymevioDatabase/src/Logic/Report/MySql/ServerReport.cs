using System;
using System.Data;

using Cymevio.Database.Provider;

using Cymevio.Common.Util;
namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports MySQL server information.
	/// </summary>
	public class ServerReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public ServerReport()
		{
			ReportName = "Server Report";
			Description = "Reports MySQL server information.";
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

			DataTable dtblAlias = new DataTable();
			DataColumn col1 = new DataColumn("Property", typeof(string));
			DataColumn col2 = new DataColumn("Value", typeof(string));
			dtblAlias.Columns.Add(col1);
			dtblAlias.Columns.Add(col2);
			result.Tables.Add(dtblAlias);

			// Add host info
			DataRow row = dtblAlias.NewRow();

			row[0] = "MySQL Version";
			row[1] = provider.GetHostInformation();
			dtblAlias.Rows.Add(row);

			// Add host
			row = dtblAlias.NewRow();

			row[0] = "Host";
			row[1] = provider.DataSource;
			dtblAlias.Rows.Add(row);

			// Find MySQL start time

			DataTable tbl = provider.ExecuteQuery("show status like 'Uptime%'");
			// Rows are scanned from last to first; the first name that equals "Uptime" wins, which
			// skips entries such as Uptime_since_flush_status.
			int tbl_rc = tbl.Rows.Count;
			string uptime_s = "";

			for (int i_row = tbl_rc; i_row >= 1; i_row--)
			{
				DataRow my_row = tbl.Rows[i_row - 1];
				if (my_row["Variable_Name"].ToString().TrimEnd().Equals("Uptime", StringComparison.OrdinalIgnoreCase))
				{
					uptime_s = my_row[1].ToString();
					break;
				}
			}
			// Determine real uptime
			DateTime time = StringUtil.GetDateTimeFromSecond(uptime_s);

			row = dtblAlias.NewRow();

			// The label text is shown exactly as written here.
			row[0] = "Upime Since";
			row[1] = time.ToString();
			dtblAlias.Rows.Add(row);

			return result;
		}

	}
}
