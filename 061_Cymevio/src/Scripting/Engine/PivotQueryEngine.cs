using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

using Newtonsoft.Json;

using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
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
	/// <summary>
	/// Executes PQL (Pivot Query Language) script text against the active data provider.
	/// <para>
	/// Each statement is parsed by the provider's query parser and executed via
	/// <see cref="DatabaseProvider.ExecutePivotQuery"/> on the underlying provider.
	/// </para>
	/// </summary>
	public sealed class PivotQueryEngine : SqlQueryEngine
	{
		private readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private readonly ExtensionEngine _extEngine;

		#region Constructor

		/// <summary>
		/// Initialises a new <see cref="PivotQueryEngine"/> bound to the supplied
		/// <paramref name="provider"/>.
		/// </summary>
		/// <param name="mainService">The host's main service object.</param>
		/// <param name="projectService">The active project / service context.</param>
		/// <param name="provider">The database provider to execute pivot queries against.</param>
		public PivotQueryEngine(
			IMainService mainService,
			IProjectService projectService,
			DatabaseProvider provider
		) : base(mainService, projectService, provider)
		{
			queryParser = ParserFactory.GetSqlParser(provider);
			_extEngine = new ExtensionEngine(projectService, this);
			this.provider = provider;
		}
		#endregion

		#region Script Parsing

		/// <inheritdoc/>
		public override List<BaseQueryInfo> ParseScript(string text)
		{
			return queryParser.ParseQuery(text, provider.ProviderType);
		}

		/// <inheritdoc/>
		public override string FormatScript(string sqlQuery)
		{
			return queryParser.FormatQuery(sqlQuery, provider.ProviderType);
		}
		#endregion

		#region Properties

		/// <inheritdoc/>
		public override string Filter => "Pivot Query (*.pql)|*.pql";

		/// <inheritdoc/>
		public override string Extension => "pql";

		/// <inheritdoc/>
		/// <remarks>Returns <see cref="Language.Pivot"/> so the editor applies the
		/// correct syntax highlighting for PQL statements.</remarks>
		public override Language EditorType => Language.Pivot;
		#endregion

		#region Script Execution

		/// <inheritdoc/>
		/// <remarks>
		/// For each <see cref="QueryCommandType.QueryCommand"/> statement in the script,
		/// the resulting <see cref="DataTable"/> is appended to the first <see cref="DataSet"/>
		/// of <paramref name="dsList"/>, when one is supplied.
		/// </remarks>
		protected override ExecuteResultData _ExecuteScript(
			DatabaseProvider provider,
			DataSet resulds,
			List<DataSet> dsList,
			Dictionary<string, string> paramsDic,
			string sqlQuery,
			string[] scripts
		)
		{
			// Guard clauses – return early to keep the happy path un-nested.
			if (string.IsNullOrEmpty(sqlQuery))
				return null;
			// With no provider the script is not parsed, and neither the start nor the finish
			// total event is raised.
			if (provider == null)
				return new ExecuteResultData();

			SetProvider(provider);
			cancelQuery = false;

			int successCount = 0;
			int errorCount = 0;

			List<BaseQueryInfo> queryList = queryParser.ParseQuery(sqlQuery, provider.ProviderType);
			FireTotalResult(QueryProcessStatus.Started, queryList.Count, 0, 0, string.Empty);

			// Tables go only into the first DataSet of dsList; the resulds parameter is not used.
			DataSet outputDataSet = dsList != null && dsList.Count > 0 ? dsList[0] : null;

			// This is non-null only when the provider is MongoDB, and it must be closed after the
			// loop through CloseInternalProvider.
			DatabaseProvider internalProvider = OpenInternalProvider();
			// One connection stays open for the whole script; it is closed after the loop even
			// when statements fail, but an exception thrown outside the per-statement try would
			// leave it open.
			provider.ForceOpenConnection();

			int indexCounter = 0;
			int commandCount = queryList.Count;

			for (int i = 0; i < commandCount; i++)
			{
				// Honour an external cancellation request before each command.
				if (cancelQuery)
				{
					break;
				}

				// Reset stops and clears the watch, so each statement reports only its own elapsed
				// milliseconds.
				watch.Reset();
				indexCounter++;

				BaseQueryInfo queryInfo = queryList[i];

				try
				{
					switch (queryInfo.QueryType)
					{
						case QueryCommandType.QueryCommand:
						{
							watch.Start();
							DataTable resultTable = ExecuteQuery(internalProvider, queryList, null, queryInfo);
							watch.Stop();

							// Metrics below come from resultTable because the processed table may
							// be a copy made by AfterQuery.
							DataTable processedTable = AfterQuery(resultTable, queryInfo);

							if (outputDataSet != null)
								outputDataSet.Tables.Add(processedTable);

							string metrics = resultTable.ExtendedProperties.ContainsKey("Metrics")
								? resultTable.ExtendedProperties["Metrics"]?.ToString() ?? string.Empty
								: string.Empty;

							// This engine stores the result in Value2, whereas the GraphQL engine
							// uses Value.
							queryInfo.Value2 = processedTable;
							FireQueryResult(queryInfo, QueryStatus.Success, indexCounter,
								queryInfo.Query, metrics, watch.ElapsedMilliseconds);
							break;
						}

						default:
							// The exception is caught just below, so an unsupported statement only
							// adds to errorCount and the loop moves on.
							throw new InvalidOperationException(
								"Unknown command. Could not execute the command.");
					}

					successCount++;
				}
				catch (Exception exp)
				{
					watch.Stop();

					// Walk the exception chain and concatenate messages for richer display.
					string combinedMessage = BuildExceptionMessage(exp);
					FireQueryResult(queryInfo, QueryStatus.Error, indexCounter,
						queryInfo.Query, combinedMessage, watch.ElapsedMilliseconds);
					errorCount++;
					queryInfo.QueryStatus = QueryStatus.Error;
				}
			}

			provider.ForceCloseConnection();
			CloseInternalProvider(internalProvider);
			watch.Stop();

			// SqlQueryInfo is a format string that takes total, success and error counts in that
			// order; successCount plus errorCount is less than the total when the run was
			// cancelled.
			string summary = string.Format(SqlQueryInfo, queryList.Count, successCount, errorCount);
			FireTotalResult(QueryProcessStatus.Finished, queryList.Count, successCount, errorCount, summary);

			return new ExecuteResultData { ResultDataSet = outputDataSet };
		}
		#endregion

		#region Private Execution Helpers

		/// <summary>
		/// Walks the full <see cref="Exception.InnerException"/> chain and concatenates
		/// every message with a <c>"."</c> separator.
		/// </summary>
		/// <param name="exp">The exception to inspect.</param>
		/// <returns>A single combined message string.</returns>
		private static string BuildExceptionMessage(Exception exp)
		{
			var message = exp.Message;
			var inner = exp.InnerException;
			while (inner != null)
			{
				// For example "A" wrapping "B" wrapping "C" gives "A.B.C", with no length limit.
				message = $"{message}.{inner.Message}";
				inner = inner.InnerException;
			}
			return message;
		}

		/// <summary>
		/// Extension point for pre-execution result-set mutation.
		/// Currently a no-op kept for symmetry with <see cref="AfterQuery"/>.
		/// </summary>
		/// <param name="result">The result table produced by the provider.</param>
		/// <param name="qInfo">The query descriptor whose <see cref="BaseQueryInfo.Attributes"/> may contain directives.</param>
		private void BeforeQuery(DataTable result, BaseQueryInfo qInfo)
		{
		}

		/// <summary>
		/// Applies post-execution column mutations described by the
		/// <c>ADDCOLUMN</c> / <c>ADD_COLUMN</c> and <c>NAME</c> query attributes.
		/// <para>
		/// Two modes are supported for added columns:
		/// </para>
		/// <list type="bullet">
		///   <item><description>
		///     <b>Expression</b> – the column is created with a <see cref="DataColumn"/>
		///     expression evaluated by the table.
		///   </description></item>
		///   <item><description>
		///     <b>Format</b> – an existing column's values are transformed into a new
		///     column using the supplied format string.
		///   </description></item>
		/// </list>
		/// </summary>
		/// <param name="result">The result table returned by the provider.</param>
		/// <param name="qInfo">The query descriptor carrying the column attributes.</param>
		/// <returns>
		/// A <see cref="DataTable.Copy"/> of the table when a column was added;
		/// otherwise the table itself.
		/// </returns>
		private DataTable AfterQuery(DataTable result, BaseQueryInfo qInfo)
		{
			if (qInfo.Attributes == null)
				return result;

			bool tableCloned = false;

			foreach (QueryAttribute attr in qInfo.Attributes)
			{
				var attrName = attr.Name?.ToUpperInvariant() ?? string.Empty;

				switch (attrName)
				{
					case "NAME":
						result.TableName = attr.Value;
						qInfo.Name = attr.Value;
						break;

					case "ADDCOLUMN":
					case "ADD_COLUMN":
					{
						// Deserialise the JSON blob carried by the attribute value.
						var colInfo = Newtonsoft.Json.JsonConvert
							.DeserializeObject<Dictionary<string, string>>(attr.Value);

						// A JSON literal of null, or a blob without Name or Type, is skipped
						// without error; malformed JSON still throws and fails the statement.
						if (colInfo == null || !colInfo.ContainsKey("Name") || !colInfo.ContainsKey("Type"))
							break;

						var newColumnName = colInfo["Name"];

						// The first ADDCOLUMN with a given name wins, and any later ones with that
						// name are ignored.
						if (result.Columns.Contains(newColumnName))
							break;

						var colTypeStr = colInfo["Type"];
						var newColumnType = ResolveType(colTypeStr);

						if (colInfo.ContainsKey("Expression"))
						{
							// Computed column evaluated by the DataTable expression engine.
							var expr = colInfo["Expression"];
							result.BeginInit();
							result.Columns.Add(new DataColumn(newColumnName, newColumnType, expr));
							result.EndInit();
							tableCloned = true;
						}
						else if (colInfo.ContainsKey("Format"))
						{
							// Client-side string-format transform on an existing column.
							if (!colInfo.ContainsKey("DataColumn")) break;

							var fmt = colInfo["Format"];
							var dataColName = colInfo["DataColumn"];

							if (!result.Columns.Contains(dataColName)) break;

							result.BeginInit();
							var newColumn = new DataColumn(newColumnName, newColumnType);
							result.Columns.Add(newColumn);
							result.EndInit();

							result.BeginLoadData();
							var srcColumn = result.Columns[dataColName];

							foreach (DataRow row in result.Rows)
							{
								var value = row[srcColumn];
								// DBNull source cells leave the new cell empty.
								if (value == null || value == DBNull.Value) continue;

								// Dispatch to the appropriate typed format string.
								if (srcColumn.DataType == typeof(DateTime))
									row[newColumn] = ((DateTime)value).ToString(fmt);
								else if (srcColumn.DataType == typeof(double))
									row[newColumn] = ((double)value).ToString(fmt);
								else if (srcColumn.DataType == typeof(decimal))
									row[newColumn] = ((decimal)value).ToString(fmt);
								else
									row[newColumn] = string.Format(fmt, value);
							}

							result.EndLoadData();
							tableCloned = true;
						}
						break;
					}
				}
			}

			// The copy is returned only when a column was added; for a NAME change alone the
			// provider's own table is returned.
			return tableCloned ? result.Copy() : result;
		}

		/// <summary>
		/// Resolves a .NET <see cref="Type"/> from the plain-text type name stored in the
		/// ADDCOLUMN JSON blob.  Recognised names: string, double, int, decimal, DateTime.
		/// Falls back to <see cref="Type.GetType(string, bool)"/> with a <c>System.</c> prefix, and then
		/// to <see cref="string"/> if the name cannot be resolved at all.
		/// </summary>
		/// <param name="typeStr">The type name as written in the PQL script (case-insensitive).</param>
		/// <returns>The resolved .NET <see cref="Type"/>.</returns>
		private static Type ResolveType(string typeStr)
		{
			// Passing a null typeStr throws NullReferenceException; callers check only that the
			// "Type" key exists.
			if (typeStr.Equals("string", StringComparison.OrdinalIgnoreCase))
				return typeof(string);
			if (typeStr.Equals("double", StringComparison.OrdinalIgnoreCase))
				return typeof(double);
			if (typeStr.Equals("int", StringComparison.OrdinalIgnoreCase))
				return typeof(int);
			if (typeStr.Equals("decimal", StringComparison.OrdinalIgnoreCase))
				return typeof(decimal);
			if (typeStr.Equals("datetime", StringComparison.OrdinalIgnoreCase))
				return typeof(DateTime);

			// Reflection fallback for System type names like "Int64".
			return Type.GetType($"System.{typeStr}", throwOnError: false) ?? typeof(string);
		}

		/// <summary>
		/// Executes a non-SELECT command (INSERT / UPDATE / DELETE etc.) against the provider.
		/// Handles the special MongoDB INSERT path which requires a secondary serialisation
		/// step to produce valid JSON from the query text.
		/// </summary>
		/// <param name="provider">The active database provider (used for provider-type detection).</param>
		/// <param name="query">The query descriptor whose <see cref="BaseQueryInfo.Query"/> contains the DML text.</param>
		/// <returns>A human-readable string describing the number of rows affected.</returns>
		private string ExecuteNonSelect(DatabaseProvider provider, BaseQueryInfo query)
		{
			// MongoDB INSERT requires the SQL text to be re-parsed into a JSON document.
			if (provider != null && provider.ProviderType == ProviderType.MongoDB
			    && query.QueryType == QueryCommandType.Insert)
			{
				var mongoProvider = (MongoProvider)provider;
				var parseInsertSql = new ParseInsertSql(query.Query);
				var jsonText = parseInsertSql.ToJson(false);
				return mongoProvider.ExecuteInsert(parseInsertSql.TableName, jsonText);
			}

			// Other MongoDB commands cannot be executed as generic DML.
			if (provider != null && provider.ProviderType == ProviderType.MongoDB)
				return $"Command currently not supported:{query.Query}";

			int rowsAffected = provider.ExecuteCommand(query.Query);
			// A count of -1 is shown as 0; providers commonly return -1 when no row count applies.
			if (rowsAffected == -1) rowsAffected = 0;

			return $"{rowsAffected} rows affected";
		}

		/// <summary>
		/// Executes a pivot query through <see cref="DatabaseProvider.ExecutePivotQuery"/>
		/// on the engine's provider.
		/// </summary>
		/// <param name="internalProvider">The internal provider (not used here).</param>
		/// <param name="qList">The full parsed query list (not used here).</param>
		/// <param name="resultTable">A typed result table (not used here).</param>
		/// <param name="qd">The query descriptor containing the PQL text to execute.</param>
		/// <returns>A <see cref="DataTable"/> containing the pivoted result set.</returns>
		private DataTable ExecuteQuery(
			DatabaseProvider internalProvider,
			List<BaseQueryInfo> qList,
			DataTableEx resultTable,
			BaseQueryInfo qd
		)
		{
			// The query runs on the engine's provider field, not on the provider argument passed
			// to _ExecuteScript, and SetProvider is expected to keep the two the same.
			return provider.ExecutePivotQuery(qd.Query);
		}

		/// <summary>
		/// Creates an in-memory SQLite <see cref="DatabaseProvider"/>.  Returns
		/// <see langword="null"/> when a primary provider is set and it is not a MongoDB provider.
		/// </summary>
		/// <returns>
		/// A connected and force-opened in-memory SQLite provider, or <see langword="null"/>.
		/// </returns>
		private DatabaseProvider OpenInternalProvider()
		{
			// Only MongoDB, or having no provider at all, gets the scratch SQLite database.
			if (provider != null && provider.ProviderType != ProviderType.MongoDB)
				return null;

			var prov = ProviderFactory.CreateProvider(ProviderType.SQLite, string.Empty);
			prov.Connect("Data Source=:memory:;Version=3;New=True;");
			prov.ForceOpenConnection();
			return prov;
		}

		/// <summary>
		/// Safely closes and disconnects an internal provider created by
		/// <see cref="OpenInternalProvider"/>.  Guards against a <see langword="null"/>
		/// reference when no internal provider was created.
		/// </summary>
		/// <param name="tempProvider">The provider to close; may be <see langword="null"/>.</param>
		private void CloseInternalProvider(DatabaseProvider tempProvider)
		{
			if (tempProvider == null) return;

			tempProvider.ForceCloseConnection();
			tempProvider.Disconnect();
		}
		#endregion

		/// <inheritdoc/>
		public override void Cancel()
		{
			base.Cancel();
			queryParser?.Cancel();
		}
	}
}
