/*
 * Declares a disposable script engine that runs code against a DatabaseProvider into
 * ExecuteResultData, can be cancelled, raises work and finished events, holds an IOutputService
 * and can supply a Windows Forms plot control.
 */
using System;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.Engine.Linq
{
    public interface IScriptEngine : IDisposable
    {
        bool FullScript { get; }
        string AssemblyPath { get; set; }
        string HeaderCode { get; set; }
        string FooterCode { get; set; }
        string FullCode { get; set; }
        IOutputService OutputService { get; set; }




        string AllCode(string code);



        void AddNamespace(string namespaceName);



        event BaseScriptManager.WorkEventHandler OnWorkEvent;
        event BaseScriptManager.FinishedEventHandler OnFinishedEvent;

        /// <summary>
        /// Init takes an untyped object array, so the expected count and types of arguments depend
        /// on each implementation.
        /// </summary>
        void Init(object[] args);
        ExecuteResultData ExecuteCode(DatabaseProvider provider, string code);
        void Cancel();
        UserControl GetPlotControl();
    }
}
