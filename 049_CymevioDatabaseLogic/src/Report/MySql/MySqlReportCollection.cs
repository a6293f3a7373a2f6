/*
 * Builds the list of MySQL reports: five dedicated report classes, plus one generic ReportData
 * built from a name, a description and the instance-size query held in a field.
 */
using Cymevio.Database.Logic.Report;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class MySqlReportCollection : ReportCollection 
    {

        /// <summary>
        /// Groups information_schema.tables by schema, divides byte totals by 1024 twice to get
        /// megabytes, and sorts by column 2 (the total size) largest first.
        /// </summary>
        private readonly string sql_DbSize = "select table_schema, \r\n" +
"sum(data_length+index_length)/1024/1024 as TotalSize_MB, \r\n" +
"sum(data_length)/1024/1024 as DataSize_MB, \r\n" +
"sum(index_length)/1024/1024 as IndexSize_MB,\r\n" +
"count(*) as TablesAndViews from information_schema.tables \r\n" +
"group by table_schema order by 2 desc\r\n";

        private string sql_InoDbStatus="SHOW ENGINE INNODB STATUS";

        public MySqlReportCollection() 
        {

            this.Add(new ServerReport());
            this.Add(new VeriablesReport());
            this.Add(new StatusReport());
            this.Add(new ProcessListReport());
            this.Add(new OpenTablesReport());
            // The generic ReportData constructor takes the display name, the description and the
            // SQL to run.
            this.Add(new ReportData("Instance Size", " Reports data and index size of databases.", sql_DbSize));
        }
    }
}
