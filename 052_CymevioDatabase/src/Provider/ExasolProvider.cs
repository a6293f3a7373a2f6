/*
 * Implements the database provider for Exasol on top of the Exasol ADO.NET data provider. Connect
 * records the connection string and, unless a bridge connection takes over, opens an EXAConnection
 * once to read its data source and then closes it. That connection object is kept as both
 * DbConnection and _connection, and the command and single-query adapter factories attach new
 * commands to it. LoadTableList and LoadTableColumns fill CurrentDatabase through base-class
 * ExecuteQuery calls. The remaining overrides return fixed category, type and sample lists for the
 * explorer.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Cymevio.Database.Provider
{
	public class ExasolProvider : DatabaseProvider
	{
		#region Private
		/// <summary>
		/// Set only on the non-bridge path of Connect. CreateAdapter(string) and CreateCommand bind
		/// new commands to it, so that path must have run before they are called.
		/// </summary>
		Exasol.EXADataProvider.EXAConnection _connection;
		#endregion

		#region Constructor
		public ExasolProvider() : base()
		{
			ProviderType = ProviderType.Exasol;
		}

		#endregion

		#region Connection

		/// <summary>
		/// Internal connects never ask for the connection to be forced open.
		/// </summary>
		internal override void InternConnect(string connectionString)
		{
			Connect(connectionString, false);
		}

		/// <summary>
		/// Connect to a database using a connection string
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="forceOpen"></param>
		public override void Connect(string connectionString, bool forceOpen)
		{
			//Not support with connection option with this driver.
			ConnectionString = connectionString;
			//If option to connect to a bridged service then use it is available
			if (ConnectToDbBridge())
			{
				// When the bridge takes over, no EXAConnection is created and ForceConnectionOpen
				// keeps its earlier value.
				return;
			}

			ConnectionString = connectionString;
			ForceConnectionOpen = forceOpen;

			_connection = new Exasol.EXADataProvider.EXAConnection();
			_connection.ConnectionString = connectionString;
			// The same object is also exposed through the base DbConnection property.
			DbConnection = _connection;

			try
			{
				_connection.Open();
				ServerInfo = "Exasol ";
				DataSource = _connection.DataSource;
			}
			finally
			{
				// The connection is opened only to read DataSource. The finally closes it even
				// when Open throws, and the exception still reaches the caller.
				CloseConnection(_connection);
			}
		}

		#endregion

		#region Interface Overrides

		#region Database Explorer

		internal override void LoadTableList(DBase dbdata)
		{
			// The cached table collection of CurrentDatabase is emptied first, so each call
			// rebuilds the list instead of adding to it.
			DbObjectCollection<DbObject> dbos = CurrentDatabase[DbObjectType.Table];

			dbos.Clear();

			var sql = string.Format("SELECT * FROM CAT", CurrentDatabaseName);
			// The query returns every catalog row, so the filtering is done below in code.
			DataTable dt = ExecuteQuery(sql);
			foreach (DataRow row in dt.Rows)
			{
				var tableName = row["TABLE_NAME"].ToString();
				var tableType = row["TABLE_TYPE"].ToString();

				var tableSchema = string.Empty;

				// Only rows typed "TABLE" are kept; views and other catalog entries are
				// skipped before the schema is read.
				if (tableType != "TABLE")
					continue;

				// TABLE_SCHEMA is read only when the result has that column; otherwise the schema
				// stays empty.
				if (dt.Columns.Contains("TABLE_SCHEMA"))
				{
					tableSchema = row["TABLE_SCHEMA"].ToString();
				}

				// Names that SqlUtil.FilterDBObject flags are left out of the list.
				if (SqlUtil.FilterDBObject(tableName))
					continue;

				DbTable dbo = new DbTable(tableName,this);
				dbo.Schema = tableSchema;
				// The whole catalog row is kept as the table's dynamic Properties.
				dbo.Properties = new DynamicDataRowObject(row);
				dbos.AddItem(dbo);
			}

		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dbo"></param>
		internal override void LoadTableColumns(DbTable dbo)
		{
			// Columns are cleared before the query runs. If the try block throws or returns early,
			// the object is left with no columns and IsRead stays false.
			dbo.Columns.Clear();
			//Set Column Setttings	
			try
			{
				OpenConnection();
				//Use the Table Name and/or Table Schema to get the column info
				var sql = string.Format("select * from {0}.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{1}'", CurrentDatabaseName, (dbo.Name ?? "").Replace("'", "''"));
				DataTable dt = ExecuteQuery(sql);
				// On a null result the finally still closes the connection, but IsRead is not set.
				if (dt == null)
				{
					//Could not read the column table - very bad if this happens
					return;
				}
				foreach (DataRow dr in dt.Rows)
				{
					DbColumn col = new DbColumn(dbo);

					col.Name = dr["COLUMN_NAME"].ToString();
					col.Properties = new DynamicDataRowObject(dr);

					var cType = dr["DATA_TYPE"].ToString();
					var cLength = dr["CHARACTER_MAXIMUM_LENGTH"].ToString();
					// GetColumnTypeName combines DATA_TYPE with the string form of
					// CHARACTER_MAXIMUM_LENGTH.
					col.ColumnTypeName = GetColumnTypeName(cType, cLength);

					dbo.Columns.Add(col);
				}
			}
			finally
			{ CloseConnection(); }

			//Done reading the columns
			dbo.IsRead = true;
		}


		/// <summary>
		/// Get Host Information for the current database provider (not accesss)
		/// </summary>
		/// <returns></returns>
		public override string GetHostInformation()
		{
			// No host details are reported for this provider.
			return "";
		}

		#endregion

		#region Query Routines

		public override DbDataAdapter CreateAdapter()
		{
			// This adapter has no SelectCommand, so the caller must set one.
			return new Exasol.EXADataProvider.EXADataAdapter();
		}

		public override DbDataAdapter CreateAdapter(string sqlCmd)
		{
			Exasol.EXADataProvider.EXADataAdapter adapter = new Exasol.EXADataProvider.EXADataAdapter();
			// The command takes whatever _connection holds at creation time.
			adapter.SelectCommand = new Exasol.EXADataProvider.EXACommand { CommandText = sqlCmd, Connection = this._connection };
			return adapter;
		}

		public override IDbCommand CreateCommand(string sqlCmd)
		{
			Exasol.EXADataProvider.EXACommand command = new Exasol.EXADataProvider.EXACommand
			{ CommandText = sqlCmd, CommandType = CommandType.Text, Connection = this._connection };
			return command;
		}

		public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
		{
			Exasol.EXADataProvider.EXACommandBuilder cmb = new Exasol.EXADataProvider.EXACommandBuilder
			{ DataAdapter = adapter };
			return cmb;
		}


		public override DbParameter CreateParameter(string paraName, string dbType, int size)
		{
			// Only the name and DbType are set, and size is not applied. The type name is mapped
			// through GetSFDataType.
			return new Exasol.EXADataProvider.EXAParameter { ParameterName = paraName, DbType = GetSFDataType(dbType)};
		}

		public override DbParameter CreateParameter(string paramName, object value)
		{
			return new Exasol.EXADataProvider.EXAParameter();
		}

		/// <summary>
		/// Get list of supported data types 
		/// </summary>
		/// <returns></returns>
		public override List<String> GetSupportedTypes()
		{
			// A new list is built on each call, so callers may change it freely.
			List<String> list = new List<String>();
			list.Add("TEXT");
			list.Add("REAL");
			list.Add("TIME");
			list.Add("DATE");
			list.Add("OBJECT");
			list.Add("ARRAY");
			list.Add("BINARY");
			list.Add("BOOLEAN");

			return list;
		}

		#endregion

		#region Explorer

		public override List<DbObjectCategory> GetServerObjects()
		{
			List<DbObjectCategory> dboCats = new List<DbObjectCategory>();
			dboCats.Add(new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16));

			return dboCats;
		}

		public override string GetSampleQuery()
		{
			StringBuilder sQueryInfo = new StringBuilder();
			sQueryInfo.Append("--Sample Snowflake Query" + Environment.NewLine);
			return sQueryInfo.ToString();
		}

		public override List<DbObjectType> GetDbObjectTypes()
		{
			// Table, View and Function are a subset of the categories that GetSchemaObjects lists.
			List<DbObjectType> db2ObjTypes = new List<DbObjectType>();
			db2ObjTypes.Add(DbObjectType.Table);
			db2ObjTypes.Add(DbObjectType.View);
			db2ObjTypes.Add(DbObjectType.Function);
			return db2ObjTypes;
		}

		public override List<DbObjectCategory> GetSchemaObjects()
		{
			List<DbObjectCategory> dboCats = new List<DbObjectCategory>();
			dboCats.Add(new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16));
			dboCats.Add(new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16));
			dboCats.Add(new DbObjectCategory("Functions", DbObjectType.Function, ImageLib.Function16));
			dboCats.Add(new DbObjectCategory("Triggers", DbObjectType.Trigger, ImageLib.Trigger16));
			dboCats.Add(new DbObjectCategory("Sequences", DbObjectType.Sequence, ImageLib.DbEvent24));
			dboCats.Add(new DbObjectCategory("Constraints", DbObjectType.Constraint, ImageLib.constraint16));
			dboCats.Add(new DbObjectCategory("Schemas", DbObjectType.Schema, ImageLib.Schema16));
			// This category uses the longer DbObjectCategory constructor and takes its image from
			// DbUtil.GetImage rather than ImageLib.
			dboCats.Add(new DbObjectCategory("Information Schema", "Information_Schema", "", "collection_name", "", DbObjectType.InfoSchema, DbUtil.GetImage(DbObjectType.InfoSchema)));
			return dboCats;
		}

		#endregion

		#endregion

		#region Internal

		private DbType GetSFDataType(string typeName)
		{
			// The match ignores case through ToUpper, so "date" yields DbType.Date, while "TEXT"
			// and every unknown name yield DbType.String. A null typeName throws a
			// NullReferenceException.
			switch (typeName.ToUpper())
			{
				case "TEXT":
					return DbType.String;
				case "DATE":
					return DbType.Date;
 				default:
					return DbType.String;
			}
		}
		#endregion
	}
}
