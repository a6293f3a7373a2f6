/*
 * Executes a JQL script against a NoSQL database provider, one parsed statement at a time. The
 * parser splits the text into JsonQueryData items. _ExecuteScript opens the connection and sends
 * each item by command type either to the NoSqlProvider or to the extension engine for calls and
 * prints. It times each statement with the shared watch and reports it through FireResult, which
 * also copies its value into the first supplied dataset. Begin and end totals of successes and
 * errors go out as total-result events. Cancel stops both the statement loop and the parser.
 */
#region References

using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Drivers;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Parser;
using Cymevio.Database.Query;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Extensions;
using Cymevio.Scripting.Framework;
using Cymevio.Business.Framework;

#endregion

namespace Cymevio.Scripting.Engine.Jql {
	using Language = Cymevio.Language.Framework.Language;
	public class JqlQueryEngine : BaseScriptEngine, IQueryScriptEngine {
		private NoSqlProvider nosqlProvider;

		/// <summary>
		/// nosqlProvider is the same provider cast to NoSqlProvider, and it is null for any other
		/// provider type. The insert, save, remove, update, search and default branches all call
		/// through it.
		/// </summary>
		public JqlQueryEngine (IMainService mainService, IProjectService projectService, DatabaseProvider provider) {
			this.mainService = mainService;
			this.provider = provider;
			this.projectService = projectService;
			nosqlProvider = provider as NoSqlProvider;
			queryParser = new JqlParser ();
			extensionEngine = new ExtensionEngine (projectService, this);
		}

		#region IQueryScriptEngine Members

		public string Filter {
			get { return "JQL Script (*.jql)|*.jql"; }
		}

		public override string Extension {
			get { return ".jql"; }
		}

		public Language EditorType {
			get { return Language.Jql; }
		}

		protected override ExecuteResultData _ExecuteScript (DatabaseProvider dprovider, DataSet resulds,
			List<DataSet> dsList, Dictionary<string, string> paramsDic, string jqlQuery, string[] scripts) {
			// This check uses the provider field set in the constructor, not the dprovider
			// argument.
			if (provider == null) throw new Exception ("Could not find the database connection");
			if (jqlQuery.Length == 0) return new ExecuteResultData ();

			cancelQuery = false;

			var success = 0;
			var errors = 0;

			var queryList = queryParser.ParseQuery (jqlQuery, provider.ProviderType);
			SetDefaultParameterValues (jqlQuery, queryList);

			FireTotalResult (QueryProcessStatus.Begin, queryList.Count, 0, 0, "");

			// Only the first dataset in dsList receives result tables. With no list, FireResult
			// converts nothing and only raises events.
			DataSet ds = null;
			if (dsList != null && dsList.Count > 0)
				ds = dsList[0];

			// One connection stays open across every statement and is closed after the loop.
			provider.ForceOpenConnection ();

			var index = 0;

			foreach (JsonQueryData query in queryList) {
				if (cancelQuery)
					break;

				// index counts the statements already handled, so with NumberOfFreeItems = 3
				// statements 1 to 3 run and the loop stops before the fourth.
				if (provider.IsFreemium && index == NumberOfFreeItems) {
					Log (string.Format ("FREEMIUM Limitation. The application can only execute {0} items.", NumberOfFreeItems));
					break;
				}

				// The watch is reset for each statement so that ElapsedMilliseconds covers only
				// that statement.
				watch.Reset ();

				index++;
				var jQuery = query;

				// Statements that name their own connection are passed to ExecuteSubQuery and are
				// left out of this loop's success and error counts.
				if (jQuery.Connection != "") {
					ExecuteSubQuery (jQuery, resulds, dsList, paramsDic, scripts);
					continue;
				}

				try {
					switch (jQuery.QueryType) {
						case QueryCommandType.Insert:
							watch.Start ();
							nosqlProvider.ExecuteInsert (jQuery);
							watch.Stop ();

							FireResult (ds, jQuery, jQuery.QueryStatus, index, jQuery.FullQuery, "", watch.ElapsedMilliseconds);
							break;

						case QueryCommandType.Save:
							watch.Start ();
							jQuery.Value = nosqlProvider.ExecuteSave (jQuery);
							watch.Stop ();

							FireResult (ds, jQuery, QueryStatus.Finished, index, jQuery.FullQuery, GetResultDesc (jQuery.Value),
								watch.ElapsedMilliseconds);
							break;

						case QueryCommandType.Remove:
							watch.Start ();
							nosqlProvider.ExecuteDelete (jQuery);
							watch.Stop ();

							FireResult (ds, jQuery, jQuery.QueryStatus, index, jQuery.FullQuery, jQuery.StatusMsg, watch.ElapsedMilliseconds);
							break;

						case QueryCommandType.Update:
							watch.Start ();
							nosqlProvider.ExecuteUpdate (jQuery);
							watch.Stop ();

							FireResult (ds, jQuery, jQuery.QueryStatus, index, jQuery.FullQuery, jQuery.StatusMsg, watch.ElapsedMilliseconds);
							break;

						// success is decremented here to offset the success++ after the switch, so
						// a parse-error statement counts only as an error: one good statement and
						// one error statement give success 1 and errors 1.
						case QueryCommandType.Error:
							FireResult (ds, jQuery, QueryStatus.Error, index, jQuery.Query, jQuery.ErrorMsg, watch.ElapsedMilliseconds);
							success--;
							errors++;
							break;

						case QueryCommandType.CallFunction:
						case QueryCommandType.Print:
							watch.Start ();
							var errorFound = false;
							var errorMsg = "";
							// A null result from the extension engine keeps the statement's
							// previous Value instead of clearing it.
							var finalResult = extensionEngine.Execute (provider, jQuery, queryList, out errorFound, out errorMsg);
							jQuery.Value = finalResult == null ? jQuery.Value : finalResult;
							watch.Stop ();

							if (jQuery.QueryType == QueryCommandType.ExecuteFunction)
								FireResult (ds, jQuery, jQuery.QueryStatus, index, jQuery.Query, string.Empty, watch.ElapsedMilliseconds);
							else if (errorFound)
								FireResult (ds, jQuery, QueryStatus.Error, index, jQuery.Query, errorMsg, watch.ElapsedMilliseconds);
							else
								FireResult (ds, jQuery, QueryStatus.Finished, index, jQuery.Query, string.Empty, watch.ElapsedMilliseconds);

							break;

						case QueryCommandType.ExecuteFunction:
							// An ExecuteFunction whose sub-query is a CallFunction jumps to the
							// CallFunction case with jQuery replaced by that sub-query, so the
							// value and the event belong to the inner statement.
							var script = jQuery.SubQueryInfo as JsonQueryData;
							if (script != null && script.QueryType == QueryCommandType.CallFunction) {
								jQuery = script;
								goto case QueryCommandType.CallFunction;
							}
							jQuery.Value = extensionEngine.Execute (provider, jQuery, queryList, out errorFound, out errorMsg);
							FireResult (ds, jQuery, QueryStatus.Finished, index, jQuery.Query, jQuery.Name, watch.ElapsedMilliseconds);
							break;

						case QueryCommandType.Search:
							watch.Start ();
							var queryResult = nosqlProvider.ExecuteQueryAsDataTree (jQuery);
							var count = queryResult.Items.Count;
							var statusMsg = string.Format ("Item(s):{0}", count);
							jQuery.Value = queryResult;
							watch.Stop ();

							FireResult (ds, jQuery, jQuery.QueryStatus, index, jQuery.FullQuery, statusMsg, watch.ElapsedMilliseconds);
							break;

						default:

							watch.Start ();

							var itemCount = 0;
							// A Json-typed statement on a Json or JsonClass provider returns a
							// DataTree with an item count. DataTable returns the tree, or null
							// when it has no items. Auto, or Json on another format, runs the raw
							// query and adds the table built by AfterQuery to ds.
							if (jQuery.DataType == QueryDataType.Json &&
								(nosqlProvider.DataFormat == DataFormat.Json || nosqlProvider.DataFormat == DataFormat.JsonClass)) {
								var result = nosqlProvider.ExecuteQueryAsDataTree (jQuery);
								jQuery.Value = result;
								itemCount = result.Items.Count;
							} else if (jQuery.DataType == QueryDataType.DataTable) {
								var result = nosqlProvider.ExecuteQueryAsDataTree (jQuery);
								jQuery.Value = result.Items.Count > 0 ? result : null;
							} else if (jQuery.DataType == QueryDataType.Auto || jQuery.DataType == QueryDataType.Json) {
								var result = nosqlProvider.ExecuteQuery (null, jQuery.CollName, jQuery.FullQuery);
								var resutTable = AfterQuery (result, jQuery);
								if (ds != null)
									ds.Tables.Add (resutTable);
								jQuery.Value = result;
								jQuery.Value2 = resutTable;
							}

							watch.Stop ();

							// Only the first branch sets itemCount, so the message reads, for
							// example, "Item(s):5 " followed by the command result text, and other
							// branches show 0.
							var msg = string.Format ("Item(s):{0} ", itemCount) + GetResultDesc (jQuery.CmdResult);
							FireResult (ds, jQuery, jQuery.QueryStatus, index, jQuery.FullQuery, msg, watch.ElapsedMilliseconds);
							break;
					}

					success++;
				}
				catch (Exception e) {
					watch.Stop ();

					// An inner exception is appended, so "Query failed" with inner "Timeout" is
					// reported as "Query failed. Timeout".
					var msg = e.Message;
					if (e.InnerException != null)
						msg += ". " + e.InnerException.Message;

					FireResult (ds, jQuery, QueryStatus.Error, index, jQuery.Query, msg, watch.ElapsedMilliseconds);
					errors++;
				}
			}

			provider.ForceCloseConnection ();

			watch.Stop ();

			var outputInfo = string.Format (SqlQueryInfo, queryList.Count, success, errors);
			FireTotalResult (QueryProcessStatus.Finished, queryList.Count, success, errors, outputInfo);
			cancelQuery = false;

			var retResult = new ExecuteResultData ();
			// The returned dataset is new and empty. Results reach the caller through the events
			// and through the tables added to ds.
			retResult.ResultDataSet = new DataSet ("MainDataSet");
			return retResult;
		}

		/// <summary>
		/// Parses the call expression in qd.Query and returns the values of its first member's
		/// arguments, in the order of ArgsVariables, after replacing variable references with the
		/// values stored by other statements.
		/// </summary>
		public object[] GetFunctionArgs (BaseQueryInfo qd, List<BaseQueryInfo> queryList) {
			var exp1 = new ExpressionData ();
			exp1.Parse (qd.Query);

			var lst = new Dictionary<string, object> ();
			foreach (var key in exp1.Members[0].ArgsVariables.Keys) {
				var found = true;

				// Names starting with _ or @ are variables and are looked up by case-insensitive
				// VariableName. Any other argument keeps its parsed value.
				if (key.StartsWith ("_") || key.StartsWith ("@")) {
					found = false;
					foreach (var q in queryList) {
						if (q.VariableName.Equals (key, StringComparison.OrdinalIgnoreCase)) {
							lst.Add (key, q.Value);
							found = true;
							break;
						}

						// Statements are scanned in list order, and reaching qd without a match
						// throws, so a variable must be set by a statement at or before the call.
						if (qd == q)
							throw new Exception ("Could not find the variable:" + key);
					}
				}

				if (!found)
					throw new Exception ("Could not find the variable:" + key);
			}

			foreach (var key in lst.Keys) {
				exp1.Members[0].ArgsVariables[key] = lst[key];
			}

			var args = new object[exp1.Members[0].ArgsVariables.Values.Count];
			exp1.Members[0].ArgsVariables.Values.CopyTo (args, 0);

			return args;
		}

		internal string GetResultDesc (object obj) {
			var result = obj != null ? obj.ToString () : "";
			return result;
		}

		/// <summary>
		/// Stops the statement loop through the base class and also cancels any parse in progress.
		/// </summary>
		public override void Cancel () {
			base.Cancel ();
			if (queryParser != null)
				queryParser.Cancel ();
		}

		/// <summary>
		/// When a dataset is given, a DataTree value is written into it as tables. Any other value
		/// goes through ObjectShredder as a List&lt;object&gt; named after qinfo.Name, and a
		/// non-list value arrives there as null. The result event is raised in every case.
		/// </summary>
		public void FireResult (DataSet resultds, BaseQueryInfo qinfo, QueryStatus status, int no, string info, string desc,
			long time) {
			if (resultds != null) {
				var tree = qinfo.Value as DataTree;
				if (tree != null)
					tree.ToDataSet (resultds);
				else {
					var osh = new ObjectShredder ();
					osh.ConvertToDataSet (resultds, qinfo.Value as List<object>, qinfo.Name);
				}
			}

			FireQueryResult (qinfo, status, no, info, desc, time);
		}

		public override List<BaseQueryInfo> ParseScript (string text) {
			var queryList = queryParser.ParseQuery (text, provider.ProviderType);
			return queryList;
		}

		public override string FormatScript (string sqlQuery) {
			return queryParser.FormatQuery (sqlQuery);
		}
		#endregion
	}
}
