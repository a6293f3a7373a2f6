/*
 * Creates and drops server accounts by building MySQL-style GRANT and DROP USER text and running
 * it through the provider. AddUser issues one grant per database in the user's privilege map, then
 * one server-wide grant if server privileges exist, then FLUSH PRIVILEGES. Any failure is shown
 * through the message service and turns into a false result. This includes a user that is not a
 * MySQLDbUser, which fails as soon as its fields are read.
 */
using System;
using System.Text;
using Cymevio.Common.Util;
using Cymevio.Database.Data.User.MySQL;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.User
{
	public class FireBirdUserManager : UserManager
	{
		private readonly DatabaseProvider dialect;
		private readonly IMessageService messageService;

		/// <summary>
		/// Create a new user on the server
		/// </summary>
		public override bool AddUser(Data.User.DbUser DbUser)
		{
			try
			{
				var ud = DbUser as MySQLDbUser;
				foreach (var dbName in ud.Priviliges.Keys)
				{
					var sb = new StringBuilder();
					sb.Append("GRANT ");
					if (!ud.AllPrivileges)
					{
						var priviliges = ud.Priviliges[dbName];
						// A database with an empty privilege list gets no statement at all.
						if (priviliges.Count == 0)
						{
							continue;
						}
						foreach (var p in priviliges)
							sb.Append(p + ",");
						//Remove the last preceeding ','
						sb.Remove(sb.Length - 1, 1);
					}
					else
					{
						sb.Append("ALL PRIVILEGES");
					}
					// Indices are out of order on purpose: {1} is the user, {3} the host and {2}
					// the password. Database shop, user reader, host localhost and password x give
					// " ON shop.* TO 'reader'@'localhost' IDENTIFIED BY 'x'".
					sb.Append(string.Format(" ON {0}.* TO '{1}'@'{3}' IDENTIFIED BY '{2}'",
					                        dbName,
					                        StringUtil.NormalizeSqlName(ud.UserName),
					                        EscapeLiteral(ud.UserPassword),
					                        EscapeLiteral(ud.Host)));
					//set the resource limits here!
					GetResourceLimits(sb, ud);

					dialect.ExecuteCommand(sb.ToString());
				}
				// Server-wide grants are issued only when at least one server privilege is
				// selected; the trailing-comma removal needs one.
				var sbSp = new StringBuilder();
				sbSp.Append("GRANT ");
				foreach (var p in ud.ServerPriviliges)
					sbSp.Append(p + ",");
				if (sbSp.Length > "GRANT ".Length)
				{
					//Remove the last preceeding ','
					sbSp.Remove(sbSp.Length - 1, 1);
					// The server-wide grant carries no password or resource limits.
					sbSp.Append(string.Format(" ON *.* TO '{0}'@'{1}'", StringUtil.NormalizeSqlName(ud.UserName), EscapeLiteral(ud.Host)));
					dialect.ExecuteCommand(sbSp.ToString());
				}
				// Runs after all grants, even when no GRANT statement was issued.
				dialect.ExecuteCommand("FLUSH PRIVILEGES");
				var msg = "User '" + ud.UserName + "' successfully created";
				messageService.ShowInfoDialog(msg);
				return true;
			}
			catch (Exception ex)
			{
				messageService.ShowErrorDialog(ex);
				return false;
			}
		}

		private static string EscapeLiteral(string value)
		{
			if (value == null)
				return null;
			// Doubles backslashes and single quotes, so O'Neil becomes O''Neil. A null stays null,
			// and string.Format renders it as empty.
			return value.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Appends only the non-zero limits. MaxQuestion 500 and MaxUserConnection 3 give " WITH
		/// MAX_QUERIES_PER_HOUR 500 MAX_USER_CONNECTIONS 3;". If every limit is zero, nothing is
		/// appended.
		/// </summary>
		private void GetResourceLimits(StringBuilder sb, MySQLDbUser ud)
		{
			var limits = string.Empty;
			if (ud.MaxQuestion != 0)
				limits = limits + " MAX_QUERIES_PER_HOUR " + ud.MaxQuestion;
			if (ud.MaxUpdate != 0)
				limits = limits + " MAX_UPDATES_PER_HOUR " + ud.MaxUpdate;
			if (ud.MaxConnection != 0)
				limits = limits + " MAX_CONNECTIONS_PER_HOUR " + ud.MaxConnection;
			if (ud.MaxUserConnection != 0)
				limits = limits + " MAX_USER_CONNECTIONS " + ud.MaxUserConnection;
			if (limits != string.Empty)
			{
				limits = " WITH" + limits + ";";
				sb.Append(limits);
			}
		}

		public override bool EditUser(Data.User.DbUser DbUser)
		{
			// Returns false without contacting the server.
			return false;
		}

		public override bool DeleteUser(Data.User.DbUser DbUser)
		{
			try
			{
				// The statement names only the user, with no host part. On success it returns true
				// and shows no dialog.
				var sb = "DROP USER " + StringUtil.NormalizeSqlName(DbUser.UserName);
				dialect.ExecuteCommand(sb);
				var msg = " The user '" + DbUser.UserName + "' successfully deleted.";
				return true;
			}
			catch (Exception ex)
			{
				messageService.ShowErrorDialog(ex);
				return false;
			}
		}

		public FireBirdUserManager(DatabaseProvider dialect, IMessageService messageService)
		{
			this.dialect = dialect;
			this.messageService = messageService;
		}
	}
}
