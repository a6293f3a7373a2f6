/*
 * Ties the editor control to a script engine, which is either built by the factory or passed in.
 * The engine's work, finished and worker progress events are routed to the control's result view,
 * output log and status bar. Progress reports carry per-query and total results, which are tagged
 * before they reach sqe_OnResult. A finished run logs its message or error, completes the status
 * and re-enables the buttons.
 */
using System;
using System.IO;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;

namespace Cymevio.Scripting.Editor
{
    // Members of 060's copy of this control that 060's editors use.
    public partial class BaseNetScriptWorkControl
    {
        public Cymevio.Scripting.Engine.IScriptEngine ScriptEngine;

        public virtual void InitScriptEngine(Cymevio.Scripting.Engine.ScriptEngineType engineType, Cymevio.Language.Framework.Language lang, DatabaseProvider provider, bool initQueryEngine)
        {
            ScriptEngine = ScriptEngineFactory.CreateEngine(engineType, lang, mainService, projectService, provider);
            InitScriptEngine(ScriptEngine, lang, initQueryEngine);
        }

        /// <summary>
        /// Handlers are removed from the engine the field holds before they are added to the new
        /// one, so repeated calls with the same engine leave one subscription per handler.
        /// </summary>
        public virtual void InitScriptEngine(Cymevio.Scripting.Engine.IScriptEngine scriptEngine, Cymevio.Language.Framework.Language lang, bool initQueryEngine)
        {
            if (ScriptEngine != null)
            {
                ScriptEngine.OnWorkEvent -= lingEngine_OnWorkEvent;
                ScriptEngine.OnFinishedEvent -= scriptEngine_OnFinishedEvent;
                ScriptEngine.ExecuteWorker.ProgressChanged -= scriptEngine_ProgressChanged;
            }
            ScriptEngine = scriptEngine;
            ScriptEngine.OnWorkEvent += lingEngine_OnWorkEvent;
            ScriptEngine.OnFinishedEvent += scriptEngine_OnFinishedEvent;
            ScriptEngine.ExecuteWorker.ProgressChanged += scriptEngine_ProgressChanged;
        }

        // A script run on this control's worker reports each result and the totals through the
        // engine's worker (at once, as that worker is not running); they go on to the result view.
        void scriptEngine_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            var info = e.UserState as Cymevio.Database.Objects.BaseQueryInfo;
            // Reports whose state is not a BaseQueryInfo are ignored.
            if (info == null)
                return;
            bool total = info.EventDataType == Cymevio.Database.Query.QueryResultType.Total
                || info.EventDataType == Cymevio.Database.Query.QueryResultType.TotalEvent;
            info.dataType = total ? Cymevio.Database.Query.QueryDataType.TotalResult : Cymevio.Database.Query.QueryDataType.QueryResult;
            sqe_OnResult(sender, info);
        }

        void Cymevio.Database.Shared.Win.Editor.IQueryEditor.OnConnection(DatabaseProvider provider)
        {
            // Forwards the provider's ConnectionData to the control's own OnConnection.
            OnConnection(provider.ConnectionData);
        }

        void scriptEngine_OnFinishedEvent(object source, string msg, Exception exp)
        {
            var ns = ScriptEngine as NetScriptingEngine;
            // Only a successful run of a NetScriptingEngine whose built assembly file exists hands
            // that assembly to the text editor.
            if (exp == null && ns != null && File.Exists(ns.AssemblyPath))
                textEditor.AddAssembly(ns.AssemblyPath);
            if (exp != null)
            {
                outputViewer.AddLog("Error", exp.Message);
                StatusErrorInfo(100, exp.Message);
            }
            else
            {
                outputViewer.AddLog("Info", msg);
                StatusInfo(100, "");
            }
            // Runs on both paths, error or not.
            ButtonAllEnabler2(true);
        }
    }
}
