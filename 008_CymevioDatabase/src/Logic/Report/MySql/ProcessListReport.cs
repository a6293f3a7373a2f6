using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;

using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports which threads are running.
	/// </summary>
	public class ProcessListReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public ProcessListReport()
		{
			ReportName = "Process List Report";
			Description = "Reports which threads are running.";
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
			// The provider's process table goes through the default ConvertDataTable conversion
			// before it is added.
			DataTable tab = DataTableUtil.ConvertDataTable(provider.ExecuteQuery("SHOW FULL PROCESSLIST"));
			result.Tables.Add(tab);

			return result;
		}
	}
}
