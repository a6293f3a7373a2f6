/*
 * Common contract for script engines: initialisation, asynchronous and synchronous execution
 * against a database provider, parsing and formatting of scripts, cancellation, and reporting of
 * results through work and finished events.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Cymevio.Scripting.Engine
{
    public interface IScriptEngine : IDisposable
    {
        bool SplitDateTimeColumn { get; set; }
        BackgroundWorker ExecuteWorker { get; }
        DatabaseProvider DbProvider { get; set; }
        event Cymevio.Scripting.Engine.BaseScriptEngine.WorkEventHandler OnWorkEvent;
        event Cymevio.Scripting.Engine.BaseScriptEngine.FinishedEventHandler OnFinishedEvent;
        /// <summary>
        /// Write-only, so callers can switch it but cannot read it back.
        /// </summary>
        bool FireResultEvents { set; }

        void Init();
        void Init(object[] args);

        /// <summary>
        /// scripts defaults to null, so callers may pass only the single script text.
        /// </summary>
        Net.ExecuteResultData ExecuteScript(DatabaseProvider provider, List<DataSet> dsList, string script, string[] scripts = null);
        /// <summary>
        /// Unlike ExecuteScript, this takes a parameter dictionary and has no default for the
        /// scripts array.
        /// </summary>
        Net.ExecuteResultData ExecuteScriptSynch(DatabaseProvider provider, List<DataSet> dsList, Dictionary<string, string> paramsDic, string script, string[] scripts);
        List<BaseQueryInfo> ParseScript(string text);
        string FormatScript(string sqlQuery);
        string Extension { get; }

        void Cancel();

        void FireQueryResult(BaseQueryInfo qinfo, VisualizerType visType, int number, string msg, string desc, object data, long time);

        void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string info);

        void FireQueryResult(QueryStatus result, int number, string msg, string error, object data, long time);
    }
}
