/*
 * Fills the Oracle report list in the order written: two dedicated classes, then sixteen generic
 * ReportData entries whose query text is looked up in resources by key, then nine more dedicated
 * classes. Each dedicated class runs its own query against a V$ view and returns the rows in a
 * DataSet.
 */
using System;

using Cymevio.Database.Data.ProcessModel;
using Cymevio.Database.Data.Session;
using Cymevio.Database.Data.Table;
using Cymevio.Database.Data.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Collections;
using Cymevio.Database.Provider;



namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Represents a collection of Oracle reports.
	/// </summary>
	public class OracleReportCollection : ReportCollection
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleReportCollection()
		{


			Add(new OracleDatabaseReport());
			// Unlike the others, this report forces the provider's connection open and closes it
			// in a finally block. It lists each v$version row as one Version value.
			Add(new OracleHostReport());

			// Only the name and description are literal here; the SQL is the third argument,
			// fetched by resource key, so changing a query means editing the resources rather than
			// this line.
			Add(new ReportData("System Statistics", "Reports system statistics", ResHelper.GetResource("Oracle_System_Statistics")));
			Add(new ReportData("Session-CPU Usage", "Reports the session CPU usage", ResHelper.GetResource("Oracle_Session_CPU_Usage")));
			Add(new ReportData("All Sessions", "Reports all sessions", ResHelper.GetResource("Oracle_All_Sessions")));
			Add(new ReportData("Long Scans", "Reports Long scans", ResHelper.GetResource("Oracle_Long_Scans")));
			Add(new ReportData("Locks", "Reports database Locks", ResHelper.GetResource("Oracle_Locks")));
			Add(new ReportData("Blocks", "Reports database blocks", ResHelper.GetResource("Oracle_Blocks")));
			Add(new ReportData("Waits", "Reports databse waits", ResHelper.GetResource("Oracle_Waits")));
			Add(new ReportData("Most CPU intensive Queries", "Reports most CPU intensive queries", ResHelper.GetResource("Oracle_Most_CPU_intensive_Queries")));
			Add(new ReportData("Top Buffer Gets", "Reports top buffer gets", ResHelper.GetResource("Oracle_Top_Buffer_Gets")));
			Add(new ReportData("IO Usage", "Reports Input/Output usage", ResHelper.GetResource("Oracle_IO_Usage")));
			Add(new ReportData("Tablespace Usage", "Reports tablespace usage", ResHelper.GetResource("Oracle_Tablespace_Usage")));
			Add(new ReportData("Stale Stats", "Reports Stale stats", ResHelper.GetResource("Oracle_Stale_Stats")));
			Add(new ReportData("Index Status", "Reports Index status", ResHelper.GetResource("Oracle_Index_Status")));
			Add(new ReportData("Invalid Objects", "Reports invalid objects", ResHelper.GetResource("Oracle_Invalid_Objects")));
			Add(new ReportData("Table changes", "Reports table changes", ResHelper.GetResource("Oracle_Table_changes")));
			Add(new ReportData("SGA Resize", "Reports SGA resize", ResHelper.GetResource("Oracle_SGA_Resize")));

			// OracleProcessListReport copies v$process and passes it through
			// DataTableUtil.ConvertDataTable with false before returning it.
			Add(new OracleProcessListReport());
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
