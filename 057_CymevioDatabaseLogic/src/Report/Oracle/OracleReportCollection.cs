/*
 * Holds the fixed list of Oracle reports, twelve entries added in a set order, and hands out one
 * shared instance created on first request.
 */
namespace Cymevio.Database.Logic.Report.Oracle
{
	public class OracleReportCollection : ReportCollection
	{
		private static OracleReportCollection col;

		public OracleReportCollection()
		{
			InitReports();
		}

		/// <summary>
		/// The first call builds the instance and later calls return that same one. The public
		/// constructor also fills each new instance through InitReports.
		/// </summary>
		public static OracleReportCollection GetCollection()
		{
			if (col == null)
			{
				col = new OracleReportCollection();

				return col;
			}
			else
			{
				return col;
			}
		}

		public void InitReports()
		{
			Add(new OracleDatabaseReport());
			Add(new OracleHostReport());
			Add(new OracleProcessListReport());
			Add(new OracleSessionListReport());
			Add(new OracleParameterReport());
			Add(new OracleInstanceReport());
			Add(new ControlFileReport());
			Add(new OptionReport());
			Add(new ThreadListReport());
			Add(new LogFileReport());
			Add(new OracleSGAReport());
			Add(new UsersReport());
		}
	}
}
