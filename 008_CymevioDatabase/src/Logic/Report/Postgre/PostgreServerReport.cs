using System;
using System.Data;

using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
	/// <summary>
	/// Reports the PostgreSQL server information and data size.
	/// </summary>
	public class PostgreServerReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public PostgreServerReport()
		{
			// ReportName is the title shown for this report; the MySQL ServerReport uses the same
			// name, so names are not unique across engines.
			ReportName = "Server Report";
			Description = "Reports the PostgreSQL server information and data size.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet data = new DataSet();

			DataTable dtblAlias = new DataTable();
			DataColumn col1 = new DataColumn("Property", typeof(string));
			DataColumn col2 = new DataColumn("Value", typeof(string));
			dtblAlias.Columns.Add(col1);
			dtblAlias.Columns.Add(col2);
			data.Tables.Add(dtblAlias);

			// Add host info
			DataRow row = dtblAlias.NewRow();

			// The version text comes from the provider without a server query here.
			row[0] = "PostgreSQL Version:";
			row[1] = provider.GetHostInformation();
			dtblAlias.Rows.Add(row);

			// get databases
			provider.LoadDatabaseList(false);

			row = dtblAlias.NewRow();

			row[0] = "Number of Databases:";
			// The count is a number stored in a string column, so ADO.NET converts it to text on
			// assignment.
			row[1] = provider.Host.Databases.Count;
			dtblAlias.Rows.Add(row);

			return data;
		}
	}
}
