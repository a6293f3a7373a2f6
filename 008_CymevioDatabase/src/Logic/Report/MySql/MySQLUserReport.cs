/*
 * Builds a two-column report from one MySQL user's row in mysql.user. GetReportDataSet takes the
 * user from the hint, asks the provider for the qualified name and runs the select. Transformtable
 * then turns each column of the first row into a row of its own, with names passed through
 * Readable and values through ConvertValue.
 */
using System;
using Cymevio.Database.Data.User;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports MySQL user information.
	/// </summary>
	public class MySQLUserReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public MySQLUserReport()
		{
			ReportName = "MySQL User Report";
			Description = "Reports MySQL user information.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// The hint must be a DbUser; any other object gives null here, and the next line
			// throws.
			DbUser user = hintobj as DbUser;

			DataSet result = new DataSet();
			string userName = provider.FullQualifiedName(user.Schema, user.UserName) ?? string.Empty;
			// Backslashes and single quotes are doubled so the name stays inside the string
			// literal; O'Neil is sent as 'O''Neil'.
			DataTable tab = provider.ExecuteQuery("select * from mysql.user where user = '" + userName.Replace("\\", "\\\\").Replace("'", "''") + "'");


			result.Tables.Add(Transformtable(tab));

			return result;
		}

		private DataTable Transformtable(DataTable table)
		{
			// Only the first row is used, so extra rows are ignored and an empty result throws
			// here.
			DataRow row = table.Rows[0];

			DataTable ret = new DataTable();
			DataColumn dc1 = new DataColumn("Privileges", typeof(string));

			DataColumn dc2 = new DataColumn("Value", typeof(string));
			ret.Columns.Add(dc1);
			ret.Columns.Add(dc2);
			foreach (DataColumn col in table.Columns)
			{

				DataRow dr = ret.NewRow();
				// Select_priv becomes Select Privileges; on the next line a Y value becomes Yes
				// and an N becomes No.
				dr[0] = Readable(col.ColumnName);

				dr[1] = ConvertValue(row[col.ColumnName].ToString());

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
