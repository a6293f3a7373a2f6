/*
 * Builds the list of reports offered for an Oracle connection. The base constructor runs first and
 * adds the shared Database* reports, then the Oracle reports are appended in the order shown. Some
 * entries are ReportData subclasses with their own queries; the others are plain ReportData
 * instances built from a name, a description and a string looked up by resource key.
 */
using System;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.Resources;
using Cymevio.Database.Logic.Report.Oracle;
using Cymevio.Database.Logic;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleReportCollection : ReportCollection
    {
        public OracleReportCollection()
            : base()
        {
            #region Add all reports.

            this.Add(new OracleDatabaseReport());
            this.Add(new OracleHostReport());
            // From here to the SGA Resize entry, the third argument is fetched by key through
            // ResHelper.GetResource, so renaming a key here needs the same change in the
            // resources.
            this.Add(new ReportData("System Statistics", "Reports system statistics", ResHelper.GetResource("Oracle_System_Statistics")));
            this.Add(new ReportData("Session-CPU Usage", "Reports the session CPU usage", ResHelper.GetResource("Oracle_Session_CPU_Usage")));
            this.Add(new ReportData("All Sessions", "Reports all sessions", ResHelper.GetResource("Oracle_All_Sessions")));
            this.Add(new ReportData("Long Scans", "Reports Long scans", ResHelper.GetResource("Oracle_Long_Scans")));
            this.Add(new ReportData("Locks", "Reports database Locks", ResHelper.GetResource("Oracle_Locks")));
            this.Add(new ReportData("Blocks", "Reports database blocks", ResHelper.GetResource("Oracle_Blocks")));
            this.Add(new ReportData("Waits", "Reports databse waits", ResHelper.GetResource("Oracle_Waits")));
            this.Add(new ReportData("Most CPU intensive Queries", "Reports most CPU intensive queries", ResHelper.GetResource("Oracle_Most_CPU_intensive_Queries")));
            this.Add(new ReportData("Top Buffer Gets", "Reports top buffer gets", ResHelper.GetResource("Oracle_Top_Buffer_Gets")));
            this.Add(new ReportData("IO Usage", "Reports Input/Output usage", ResHelper.GetResource("Oracle_IO_Usage")));
            this.Add(new ReportData("Tablespace Usage", "Reports tablespace usage", ResHelper.GetResource("Oracle_Tablespace_Usage")));
            this.Add(new ReportData("Stale Stats", "Reports Stale stats", ResHelper.GetResource("Oracle_Stale_Stats")));
            this.Add(new ReportData("Index Status", "Reports Index status", ResHelper.GetResource("Oracle_Index_Status")));
            this.Add(new ReportData("Invalid Objects", "Reports invalid objects", ResHelper.GetResource("Oracle_Invalid_Objects")));
            this.Add(new ReportData("Table changes", "Reports table changes", ResHelper.GetResource("Oracle_Table_changes")));
            this.Add(new ReportData("SGA Resize", "Reports SGA resize", ResHelper.GetResource("Oracle_SGA_Resize")));
            // The remaining entries are subclasses that override GetReportDataSet with their own
            // query.
            this.Add(new OracleProcessListReport());
            this.Add(new OracleParameterReport());
            this.Add(new OracleInstanceReport());
            this.Add(new ControlFileReport());
            this.Add(new OptionReport());
            this.Add(new ThreadListReport());
            this.Add(new LogFileReport());
            this.Add(new OracleSGAReport());
            this.Add(new UsersReport());
            #endregion
        }
    }

}
