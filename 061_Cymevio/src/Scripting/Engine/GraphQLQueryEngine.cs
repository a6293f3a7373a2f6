/*
 * Runs a script of query statements against a database provider and reports each statement's
 * outcome through progress events. _ExecuteScript parses the text, runs each query command through
 * ExecuteQuery, reshapes the resulting table in AfterQuery and adds it to the first
 * caller-supplied DataSet. It brackets the run with Started and Finished totals. The provider
 * connection is force-opened before the loop and force-closed after it. An in-memory SQLite
 * provider is opened alongside only when the provider is MongoDB, and is closed at the end.
 */
using System;
using Newtonsoft.Json;
using System.Reflection;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Data.Common;

using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Sql;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Provider.Data.Query;
using Cymevio.Database.Objects;

namespace Cymevio.Scripting.Engine
{
	using Language = Cymevio.Language.Framework.Language;
	public class GraphQLQueryEngine : SqlQueryEngine
	{
		private Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private readonly ExtensionEngine extEngine;

		public override List<BaseQueryInfo> ParseScript(string text)
		{
			List<BaseQueryInfo> list = queryParser.ParseQuery(text, provider.ProviderType);
			return list;
		}

		public override string FormatScript(string sqlQuery)
		{
			return queryParser.FormatQuery(sqlQuery, provider.ProviderType);
		}

		public override string Filter
		{
			// Dialog filter in "description|pattern" form; it pairs with Extension below.
			get { return "GraphQL Query (*.gpql)|*.gpql"; }
		}

		public override string Extension
		{
			get { return "gpql"; }
		}

		public GraphQLQueryEngine(Cymevio.Framework.Services.IMainService mainService, Cymevio.Business.Framework.IProjectService projectService, DatabaseProvider provider) : base(mainService, projectService, provider)
		{
			this.queryParser = ParserFactory.GetSqlParser(provider);
			extEngine = new ExtensionEngine(projectService, this);
			this.provider = provider;
		}

		protected override ExecuteResultData _ExecuteScript(DatabaseProvider provider, DataSet resulds, List<DataSet> dsList,
			Dictionary<string, string> paramsDic, string sqlQuery, string[] scripts)
		{
			// An empty script yields null, but a missing provider yields an empty result object,
			// so callers see two different "nothing ran" shapes.
			if (sqlQuery.Length == 0) return null;
			if (provider == null) return new ExecuteResultData();

			SetProvider(provider);

			this.cancelQuery = false;
			int successCount = 0;
			int errorCount = 0;
			List<BaseQueryInfo> qList = queryParser.ParseQuery(sqlQuery, provider.ProviderType);
			FireTotalResult(QueryProcessStatus.Started, qList.Count, 0, 0, "");

			DataSet ds = null;
			// Only the first DataSet receives tables; without one, statements still run and
			// report, but no tables are collected.
			if (dsList != null && dsList.Count > 0)
				ds = dsList[0];

			var _tempProvider = OpenInternalProvider();
			provider.ForceOpenConnection();
			var indexCounter = 0;
			var commandCount = qList.Count;
			for (int i = 0; i < commandCount; i++)
			{
				// cancelQuery is checked only between statements, so a statement already running
				// finishes first; the remaining ones are neither run nor counted.
				if (cancelQuery)
				{
					break;
				}

				// The stopwatch is reset per statement, so each reported time covers only that
				// statement's execution.
				watch.Reset();
				indexCounter++;

				var qd = qList[i];
				try
				{
					switch (qd.QueryType)
					{
						case QueryCommandType.QueryCommand:
							{
								watch.Start();
								var _table = this.ExecuteQuery(_tempProvider, qList, null, qd);
								watch.Stop();

								var __table = AfterQuery(_table, qd);
								if (ds != null)
									ds.Tables.Add(__table);

								// Metrics are read from the unprocessed table; a missing "Metrics"
								// property reports an empty string.
								string metrics = (_table.ExtendedProperties.ContainsKey("Metrics"))
									? _table.ExtendedProperties["Metrics"].ToString() : "";

								qd.Value = __table;
								FireQueryResult(qd, QueryStatus.Success, indexCounter, qd.Query, metrics, watch.ElapsedMilliseconds);
							}
							break;
						default:
							// Any statement type other than QueryCommand lands in the catch block
							// and is reported and counted as an error.
							throw new Exception("Unknown Command. Could not execute the command.");
					}
					successCount += 1;
				}
				catch (Exception exp)
				{
					watch.Stop();

					var _exp = (exp.InnerException != null) ? exp.InnerException : exp;
					// The message joins at most two inner levels with dots, e.g.
					// "Outer.Inner.Deepest"; deeper inner exceptions are dropped.
					var msg = exp.Message;
					if (exp.InnerException != null)
					{
						msg += "." + exp.InnerException.Message;
						if (exp.InnerException.InnerException != null)
						{
							msg += "." + exp.InnerException.InnerException.Message;
						}
					}
					FireQueryResult(qd, QueryStatus.Error, indexCounter, qd.Query, msg, watch.ElapsedMilliseconds);
					errorCount += 1;
					qd.QueryStatus = QueryStatus.Error;
				}
			}
			provider.ForceCloseConnection();

			CloseInternalProvider(_tempProvider);
			watch.Stop();

			// SqlQueryInfo is used as a format with three slots: total, succeeded and failed
			// counts.
			string result = string.Format(SqlQueryInfo, qList.Count, successCount, errorCount);
			FireTotalResult(QueryProcessStatus.Finished, qList.Count, successCount, errorCount, result);

			var retValue = new ExecuteResultData();
			retValue.ResultDataSet = ds;

			return retValue;
		}

		private void BeforeQuery(DataTable result, BaseQueryInfo qInfo)
		{
		}

		private DataTable AfterQuery(DataTable result, BaseQueryInfo qInfo)
		{
			// Attribute names are upper-cased, so "name", "Name" and "NAME" all match.
			if (qInfo.Attributes == null) return result;

			var applied = false;

			foreach (QueryAttribute attr in qInfo.Attributes)
			{
				string attrName = attr.Name.ToUpperInvariant();

				switch (attrName)
				{
					case "NAME":
						result.TableName = attr.Value;
						qInfo.Name = attr.Value;
						break;

					case "ADDCOLUMN":
					case "ADD_COLUMN":
						// The value must be a JSON object with "Name" and "Type", plus either
						// "Expression" or both "Format" and "DataColumn"; a missing required key
						// throws, and the whole statement is reported as an error.
						var colInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(attr.Value);
						var colTypeStr = colInfo["Type"];
						var colName = colInfo["Name"];

						// An existing column name skips this attribute and moves on to the next
						// one, leaving that column untouched.
						if (result.Columns.Contains(colName)) continue;

						Type colType;
						// Short names map directly; anything else is looked up as "System."+name,
						// e.g. "Int64" resolves to System.Int64.
						if (colTypeStr.Equals("string", StringComparison.OrdinalIgnoreCase))
							colType = typeof(string);
						else if (colTypeStr.Equals("double", StringComparison.OrdinalIgnoreCase))
							colType = typeof(double);
						else if (colTypeStr.Equals("int", StringComparison.OrdinalIgnoreCase))
							colType = typeof(int);
						else if (colTypeStr.Equals("decimal", StringComparison.OrdinalIgnoreCase))
							colType = typeof(decimal);
						else if (colTypeStr.Equals("DateTime", StringComparison.OrdinalIgnoreCase))
							colType = typeof(DateTime);
						else
							colType = Type.GetType("System." + colTypeStr);

						// An expression column is computed by the DataTable itself from other
						// columns, e.g. "Price * Qty".
						if (colInfo.ContainsKey("Expression"))
						{
							var expr = colInfo["Expression"];
							result.BeginInit();
							var newColumn = new DataColumn(colName, colType, expr);
							result.Columns.Add(newColumn);
							result.EndInit();
						}
						else if (colInfo.ContainsKey("Format"))
						{
							var fmt = colInfo["Format"];
							var srcName = colInfo["DataColumn"];

							result.BeginInit();
							var newColumn = new DataColumn(colName, colType);
							result.Columns.Add(newColumn);
							result.EndInit();

							result.BeginLoadData();
							var srcColumn = result.Columns[srcName];
							foreach (DataRow row in result.Rows)
							{
								var value = row[srcColumn];
								// Null or DBNull source values leave the new cell empty.
								if (value == null || value == DBNull.Value) continue;

								// DateTime, double and decimal values use ToString(fmt), e.g.
								// "yyyy-MM-dd"; other types go through string.Format, so fmt then
								// needs a placeholder such as "{0:N2}".
								if (srcColumn.DataType == typeof(DateTime))
								{
									var dt = (DateTime)value;
									row[newColumn] = dt.ToString(fmt);
								}
								else if (srcColumn.DataType == typeof(double))
								{
									var d = (double)value;
									row[newColumn] = d.ToString(fmt);
								}
								else if (srcColumn.DataType == typeof(decimal))
								{
									var dec = (decimal)value;
									row[newColumn] = dec.ToString(fmt);
								}
								else
								{
									row[newColumn] = string.Format(fmt, value);
								}
							}
							result.EndLoadData();
						}
						applied = true;
						break;
				}
			}

			// Any ADDCOLUMN attribute returns a copy of the table; NAME alone returns the same
			// instance.
			return applied ? result.Copy() : result;
		}

		private DataTable ExecuteQuery(DatabaseProvider _provider, List<BaseQueryInfo> qList, DataTableEx resultTable, BaseQueryInfo qd)
		{
			// The result comes from the engine's provider field, not from the internal provider
			// passed in.
			var newDs = provider.ExecuteQuery(qList, resultTable, "", qd.Query);
			return newDs;
		}

		private DatabaseProvider OpenInternalProvider()
		{
			// A SQLite in-memory database is created only when no provider is set or the provider
			// is MongoDB; for any other provider this returns null.
			if (provider != null && provider.ProviderType != ProviderType.MongoDB)
				return null;

			DatabaseProvider prov = ProviderFactory.CreateProvider(ProviderType.SQLite, "");
			prov.Connect("Data Source=:memory:;Version=3;New=True;");
			prov.ForceOpenConnection();
			return prov;
		}

		private void CloseInternalProvider(DatabaseProvider _tempProvider)
		{
			// A null provider from OpenInternalProvider is accepted here, so the pair can be
			// called unconditionally.
			if (_tempProvider == null) return;

			_tempProvider.ForceCloseConnection();
			_tempProvider.Disconnect();
		}

		public override void Cancel()
		{
			base.Cancel();
			// Cancelling also stops the parser, which may be mid-parse.
			queryParser?.Cancel();
		}

		public override Language EditorType
		{
			get { return Language.Pivot; }
		}
	}
}
