using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows the installation options. Use this view to make sure that you are not
	/// violating any option license agreement. 
	/// </summary>
	public class OptionReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OptionReport()
		{
			ReportName = "Options Report";
			Description = "Shows the installation options. Use this view to make sure that you are not violating any option license agreement.";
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

			string sqlcmd = "SELECT * FROM V$OPTION";

			DataTable dataTable = provider.ExecuteQuery(sqlcmd);

			// The copy is renamed and added; the provider's original table stays detached from
			// this DataSet.
			dt = DataTableUtil.CopyDataTableAndData(dataTable);
			// "Option" is the name of the one table in the set.
			dt.TableName = "Option";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
