using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the location of the controlfiles and the status of it and information about the database controlfiles. 
	/// </summary>
	public class ControlFileReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public ControlFileReport()
		{
			ReportName = "Control File Report";
			Description = "Shows the location of the controlfiles and the status of it and information about the database controlfiles.";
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

			string sqlcmd = "SELECT * FROM V$CONTROLFILE";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The result is copied before it is renamed and added, so the provider's own table is
			// never changed or attached to this DataSet.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			// The table name acts as the key for the table inside the returned DataSet.
			dt.TableName = "ControlFile";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
