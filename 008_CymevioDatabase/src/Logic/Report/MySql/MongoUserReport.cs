using System;
using Cymevio.Database.Data.User;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports MongoDB user information.
	/// </summary>
	public class MongoUserReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public MongoUserReport()
		{
			ReportName = "MongoDB User Report";
			Description = "Reports MongoDB user information.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// The hint must be a DbUser. Anything else gives null, and the next line throws.
			DbUser user = hintobj as DbUser;

			// Backslashes are escaped first, then double quotes, so the name stays one JSON
			// string. For example a"b becomes a\"b.
			string userName = (user.UserName ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
			DataTable tbl = provider.ExecuteQuery("db.system.users.find({\"user\":\"" + userName + "\"})");
			// Dots are replaced with underscores, so system.users becomes system_users.
			tbl.TableName = tbl.TableName.Replace('.', '_');
			
			// The provider's own DataSet is returned; if the table has none, a new one is made for it.
			if (tbl.DataSet == null)
				new DataSet().Tables.Add(tbl);
			return tbl.DataSet;
		}


		private DataTable Transformtable(DataTable table)
		{
			DataRow row = table.Rows[0];

			DataTable ret = new DataTable();
			DataColumn dc1 = new DataColumn("Key", typeof(string));

			DataColumn dc2 = new DataColumn("Value", typeof(string));
			ret.Columns.Add(dc1);
			ret.Columns.Add(dc2);
			foreach (DataColumn col in table.Columns)
			{

				DataRow dr = ret.NewRow();
				dr[0] = col.ColumnName;

				dr[1] = row[col.ColumnName].ToString();

				ret.Rows.Add(dr);
			}

			return ret;
		}

		private string ConvertValue(string value)
		{
			if (value == "Y")
				return "Yes";
			if (value == "N")
				return "No";
			return value;
		}
		private string Readable(string str)
		{
			return str.Replace("_priv", " Privileges");
		}
	}
}
