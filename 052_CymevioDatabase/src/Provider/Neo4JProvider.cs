/*
 * Implements a NoSQL provider for Neo4j over the Neo4j .NET driver. InternConnect must run first:
 * it builds the connection info, takes its Database as CurrentDatabaseName and creates the shared
 * IDriver that the query methods open sessions from. Queries run synchronously in a short-lived
 * session per call. The records are read out before the session is disposed, then turned either
 * into a DataTable through DbUtil or into a DataTree of DataRecord items. Explorer nodes are the
 * distinct node labels plus users and roles from SHOW commands, and paging uses SKIP and LIMIT
 * clauses.
 */
using Cymevio.Database.Data.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Query;
using Cymevio.Database.Provider.Util;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using Neo4j.Driver;

namespace Cymevio.Database.Provider
{
	public class Neo4JProvider : NoSqlProvider
	{
		#region Private

		Neo4JConnectionInfo cbci;
		/// <summary>
		/// Shared driver created in InternConnect. Sessions here are opened from it, and Disconnect
		/// closes it.
		/// </summary>
		IDriver _driver;

		#endregion

		#region Constructor

		public Neo4JProvider()
		{
			// Data editing is off, results default to table form, and names are not wrapped in
			// quote characters.
			SupportDataEdit = false;
			ProviderType = ProviderType.Neo4j;
			DataFormat = DataFormat.Table;
			//Set default query language
			QueryLanguage		= NQueryLanguage.Jql;
			QuotePrefix = "";
			QuoteSuffix = "";
		}

		#endregion

		#region Connection

		internal override void InternConnect(string connstr)
		{
			// The connection info is rebuilt on every connect. The driver uses whatever Url,
			// Username, Password and Database it holds after Init, with basic authentication.
			cbci = new Neo4JConnectionInfo();
			cbci.Init(connstr);

			CurrentDatabaseName = cbci.Database;

			this._driver = GraphDatabase.Driver(cbci.Url, AuthTokens.Basic(cbci.Username, cbci.Password));		
		}

		#endregion

		public override DataTable ExecuteJQLQuery(JsonQueryData jqdata)
		{
			// The FullQuery text of the JSON query runs as Cypher, with no target table and no tab
			// name.
			return ExecuteQuery(null, "", jqdata.FullQuery, null);
		}

		public override string ExecuteJQLInsert(string name, String jqlstr)
		{
			throw new Exception("Data insert is not supported");
		}


		public override DataTable ExecuteQuery(List<BaseQueryInfo> queryList, DataTable resultdt, string tabName, string cmd, DbParameter[] parameters)
		{
			return ExecuteQuery(resultdt, tabName, cmd, parameters);
		}

		public override DataTable ExecuteQuery(DataTable table, string tabName, string cmd, DbParameter[] parameters)
		{
			// Each call opens its own session against CurrentDatabaseName, and the result is fully
			// read before the using block disposes it.
			using (ISession session = CreateSession())
			{
				return _ExecuteQuery(table, session, cmd);
			}
		}

		private DataTable _ExecuteQuery(DataTable resultdt, ISession session, string cmd)
		{
			// Every query receives a $limit parameter of 1000. The query text may reference it,
			// but queries that do not mention it are not capped by it.
			IDictionary<string, object> keyValuePairs = new Dictionary<string, object>() { { "limit", 1000 } };
			IResult run = session.Run(cmd, keyValuePairs);
			return GetResult(resultdt, run);
		}

		private DataTable GetResult(DataTable resultdt, IResult cursor)
		{
			List<IRecord> tt = new List<IRecord>();
			// All records are buffered first, so the cursor is exhausted while the session is
			// still open.
			foreach (var rec in cursor)
			{
				tt.Add(rec);
			}

			// With no records, the caller's resultdt is ignored and a new empty DataTableEx is
			// returned.
			if (tt.Count == 0)
				return new DataTableEx();

			return DbUtil.Neo4jRecordsToDataTable(resultdt, tt, "Result");
		}


		public override int ExecuteNonQuery(string cmd)
		{
			using (ISession session = CreateSession())
			{
				// Here $limit is 100000. The return value counts the records the statement
				// returned, not the rows it changed, so a statement returning nothing gives 0.
				IDictionary<string, object> keyValuePairs = new Dictionary<string, object>() { { "limit", 100000 } };
				IResult run = session.Run(cmd, keyValuePairs);
				DataTable dt = GetResult(null, run);
				return dt.Rows.Count;
			}
		}


		public override DataDocument LoadData(DbObject dbo, DataViewStyle dataStyle, string schema, string tableName, string sqlCmd, int start, int count)
		{
			DataDocument response = new DataDocument();
			response.SupportsPaging = this.SupportPaging;
			response.Query = sqlCmd;
			response.Start = start;
			response.Count = count;
			response.Name = tableName;
			// Table style reads through the base ExecuteQuery(dbo, start, count); any other style
			// goes to ExecuteQueryAsDataTree.
			if (dataStyle == DataViewStyle.Table)
			{
				response.DataTable = ExecuteQuery(dbo, start, count);
			}
			else
			{
				response.DataTree = ExecuteQueryAsDataTree(dbo, start, count);
			}
			return response;
		}

		public override string InsertJsonData(string json, string targetTable, ref long success, ref long error, Int32 errorLimit)
		{
			return "";
		}

		/// <summary>
		/// Create a session without await query
		/// </summary>
		/// <returns></returns>
		public ISession CreateSession()
		{
			// The session targets CurrentDatabaseName; only LoadDatabaseList uses the driver's
			// default database.
			return this._driver.Session(o => o.WithDatabase(CurrentDatabaseName));
		}

		/// <summary>
		/// Create a session and await query
		/// </summary>
		/// <returns></returns>
		public async Task<IResultSummary> RunAndConsumeAsync(IAsyncSession session, string query, object parameters)
		{
			// ConfigureAwait(false) keeps both continuations off the caller's synchronization
			// context. The records are discarded, and only the summary from ConsumeAsync is
			// returned.
			var result = await session.RunAsync(query, parameters).ConfigureAwait(false);
			return await result.ConsumeAsync().ConfigureAwait(false);
		}

		public async Task<IResultSummary> RunAndConsumeAsync(IAsyncSession session, string query, IDictionary<string, object> parameters)
		{
			var result = await session.RunAsync(query, parameters).ConfigureAwait(false);
			return await result.ConsumeAsync().ConfigureAwait(false);
		}

		public override void Disconnect()
		{
			// The driver close starts on the thread pool and is not awaited, so base.Disconnect
			// runs without waiting for it to finish.
			Task.Run(async () =>
			{
				await this._driver.CloseAsync();
			});
		    base.Disconnect();
		}

		#region Implementation Overrides


		public override void LoadDatabaseList()
		{
			JsonQueryData jqd = new JsonQueryData();
			jqd.Query = "SHOW DATABASES";

			DataTable dt;
			// Unlike CreateSession, this session is opened without choosing a database.
			using (ISession session = this._driver.Session())
			{
				dt = _ExecuteQuery(null, session, jqd.Query);
			}
			foreach (DataRow row in dt.Rows)
			{
				// Each row's name column becomes a DBase appended to the Host's database
				// collection, which is not cleared here first.
				DBase db = new DBase(row["name"].ToString(), this);
				db.Properties = new DynamicDataRowObject(row);
				Host[DbObjectType.Database].Add(db);
			}
		}

		public bool AddUser(DbUser ud)
		{
			try
			{
				OpenConnection();

				return false;
			}
			finally
			{ CloseConnection(); }
		}

		public bool DropUser(DbUser ud)
		{
			try
			{

				return true;
			}
			finally
			{ CloseConnection(); }
		}

		public bool UpdateUser(DbUser ud)
		{
			try
			{

				return false;
			}
			finally
			{ CloseConnection(); }
		}

		#endregion

		#region Explorer Section

		public override List<DbObjectCategory> GetServerObjects()
		{
			List<DbObjectCategory> dboCats = new List<DbObjectCategory>();
			dboCats.Add(new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16));

			var sec = new DbObjectCategory("Security", DbObjectType.None, null);
			sec.SubItems.Add(new DbObjectCategory("Users", "User", DbObjectType.User, DbUtil.GetImage(DbObjectType.User)));
			sec.SubItems.Add(new DbObjectCategory("Roles", "Role", DbObjectType.Role, DbUtil.GetImage(DbObjectType.Role)));
			dboCats.Add(sec);

			return dboCats;
		}

		public override DbObjectType GetDataObjectType()
		{
			return DbObjectType.Node;
		}



		public override List<DbObjectCategory> GetSchemaObjects()
		{
			List<DbObjectCategory> dboCats = new List<DbObjectCategory>();
			dboCats.Add(new DbObjectCategory("Nodes", DbObjectType.Node, ImageLib.DatasourceList16));

			return dboCats;
		}

		public override List<DbObjectType> GetDataSchemaObjects()
		{
			List<DbObjectType> dboCats = new List<DbObjectType>();
			dboCats.Add(DbObjectType.Node);

			return dboCats;
		}

		public override List<DbObjectCategory> GetBackupSchemaObjects()
		{
			List<DbObjectCategory> dboCats = new List<DbObjectCategory>();
			dboCats.Add(new DbObjectCategory("Nodes", DbObjectType.Node, ImageLib.DbObject16));

			return dboCats;
		}

		internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dboParent)
		{
			//Set Table Info
			DbObjectCollection<DbObject> dbos = CurrentDatabase[dboType];

			// Each branch fills dbos from a different listing query and result column. Other
			// object types leave dbos unchanged.
			if (dboType == DbObjectType.Node)
			{
				// Labels from all nodes are deduplicated per label set and again after unwinding,
				// then sorted. A node labelled A and B contributes both A and B.
				var sql = "MATCH (n) WITH DISTINCT labels(n) AS labels UNWIND labels AS label RETURN DISTINCT label ORDER BY label";

				GetDbObjectList(dbos, dboType, typeof(DbNode), sql, "label", "");
			}
			else if (dboType == DbObjectType.User)
			{
				var sql = "SHOW USERS";
				GetDbObjectList(dbos, dboType, sql, "user");
			}
			else if (dboType == DbObjectType.Role)
			{
				var sql = "SHOW ALL ROLES";
				GetDbObjectList(dbos, dboType, sql, "role");
			}
		}


		public override string GetSelectCmd(string sqlCmd, Int32 start, Int32 count)
		{
			// Placeholder {2} is count and {1} is start, so start=20, count=10 gives "... RETURN m
			// SKIP 20 LIMIT 10"; sqlCmd must bind m.
			return string.Format("{0} RETURN m SKIP {1} LIMIT {2} ", sqlCmd, start, count);
		}


		#endregion

		#region Data Section

		public override DataTable ExecuteQuery(string colName, string cmd, int start, int count)
		{
			// Nodes from row start on (start counts from Offset) are returned, at most count nodes of
			// the label.
			string sql = string.Format("MATCH (n:{0}) RETURN n SKIP {1} LIMIT {2}", QuoteLabel(colName), GetOffset(start), count);

			// A fresh session is used, and the cursor is read fully before it closes.
			using (ISession session = CreateSession())
			{
				IResult cursor = session.Run(sql);
				return GetResult(null, cursor);
			}
			
		}

		public override DataTree ExecuteQueryAsDataTree(DbObject dbo, int start, int count)
		{
			return _ExecuteQueryAsDataTree(dbo.Name, start, count);
		}


		private DataTree _ExecuteQueryAsDataTree(string colName, int start, int count)
		{
			// This uses the same label query and GetOffset paging as ExecuteQuery(colName, ...),
			// but the records go into a DataTree.
			string sql = string.Format("MATCH (n:{0}) RETURN n SKIP {1} LIMIT {2}", QuoteLabel(colName), GetOffset(start), count);

			using (ISession session = CreateSession())
			{
				IResult cursor = session.Run(sql);
				return GetResultAsDataTree(cursor);
			}
		}

		private static string QuoteLabel(string label)
		{
			// The label is wrapped in backticks and any inner backtick is doubled, so a`b becomes
			// `a``b` and stays a single identifier in the MATCH pattern.
			return "`" + (label ?? "").Replace("`", "``") + "`";
		}

		private DataTree GetResultAsDataTree(IResult cursor)
		{
			DataTree dataTree = new DataTree();
			foreach (var rec in cursor)
			{				
				// Each record's Values dictionary is stored unchanged in a DataRecord; a cursor
				// with no records yields an empty tree.
				DataRecord drec = new DataRecord { Values = rec.Values };
				dataTree.Items.Add(drec);
			}
			return dataTree;
		}



		public override string GetSampleQuery()
		{
			StringBuilder sQuery = new StringBuilder();

			sQuery.Append("--Sample Query" + Environment.NewLine);
			sQuery.Append("MATCH (n:Product)  " + Environment.NewLine);
			sQuery.Append("RETURN n LIMIT 1000");

			return sQuery.ToString();
		}

		public override string GetJQLSampleQuery()
		{
			// Returns the same text as GetSampleQuery.
			StringBuilder sQueryInfo = new StringBuilder();
			sQueryInfo.Append("--Sample Query" + Environment.NewLine);
			sQueryInfo.Append("MATCH (n:Product) " + Environment.NewLine);
			sQueryInfo.Append("RETURN n LIMIT 1000");
			return sQueryInfo.ToString();
		}


		#endregion
	}
}
