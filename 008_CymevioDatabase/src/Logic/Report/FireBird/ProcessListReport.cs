/*
 * Lists all Firebird attachments by passing the raw MON$ATTACHMENTS result and a new empty table
 * to the helper's copy routine, then returns that table as the only table in a new DataSet.
 */
using System.Data;
using Cymevio.Database.Logic.Database.FireBird;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
	public class ProcessListReport : ReportData
	{
		public ProcessListReport()
		{
			ReportName = "Process List Report";
			Description = "Reports which threads are running";
		}

		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			var dataset = new DataSet();
			var connections = provider.ExecuteQuery("select * from MON$ATTACHMENTS");

			var table = new DataTable();

			FireBirdReportHelper.CopyDataTable(provider, connections, table);
			dataset.Tables.Add(table);
			return dataset;
		}
	}
}
