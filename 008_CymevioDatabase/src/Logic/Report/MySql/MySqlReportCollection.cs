/*
 * Fills the MySQL report list with five dedicated report classes, then a generic ReportData that
 * runs the instance-size query.
 */
using Cymevio.Database.Objects.Collections;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Represents a group of MySQL reports.
	/// </summary>
	public class MySqlReportCollection : ReportCollection
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public MySqlReportCollection()
		{
			// For each schema, the byte sums are divided by 1024 twice to give megabytes (3145728
			// bytes gives 3), and order by 2 desc puts the largest total first.
			sql_DbSize = @"select table_schema, 
sum(data_length+index_length)/1024/1024 as TotalSize_MB, 
sum(data_length)/1024/1024 as DataSize_MB, 
sum(index_length)/1024/1024 as IndexSize_MB,
count(*) as TablesAndViews from information_schema.tables 
group by table_schema order by 2 desc
";

			sql_InoDbStatus = "SHOW ENGINE INNODB STATUS";

			Add(new ServerReport());
			Add(new VeriablesReport());
			Add(new StatusReport());
			Add(new ProcessListReport());
			Add(new OpenTablesReport());
			Add(new ReportData("Instance Size", " Reports data and index size" +
				" of databases.", sql_DbSize));
		}
		private readonly string sql_DbSize;

		private string sql_InoDbStatus;
	}
}
