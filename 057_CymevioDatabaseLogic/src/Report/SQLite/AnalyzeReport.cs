/*
 * Reports the index statistics SQLite keeps in its sqlite_stat1 table by placing that table's rows
 * in a new DataSet.
 */
using System;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLite
{
	public class AnalyzeReport : ReportData
	{
		public AnalyzeReport()
		{
			this.ReportName = "Analyze Report";
			this.Description = "Shows statistics about indices and stores them in a special tables in the database.";
		}

		public override DataSet GetReportDataSet(DatabaseProvider provider, System.Object hintobj)
		{
			DataSet ds = new DataSet();
			// The hint object is not read. sqlite_stat1 exists only after ANALYZE has run on the
			// database.
			DataTable dbrep = provider.ExecuteSelect("select * from sqlite_stat1");

			ds.Tables.Add(dbrep);

			return ds;
		}
	}
}
