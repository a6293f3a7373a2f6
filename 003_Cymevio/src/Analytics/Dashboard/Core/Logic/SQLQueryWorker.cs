/*
 * Background job that runs ThreadInfo.QueryText on the first provider in providerCol and returns
 * the result through the base worker's events.
 */
using System;
using System.ComponentModel;
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Core.Logic;
namespace Cymevio.Analytics.Dashboard.Core.Logic
{
    public class SQLQueryWorker : BaseVisualiserWorker, IVisualizerWorker
    {
        public SQLQueryWorker()
        {
            InitBackWorker();
        }

        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ThreadInfo ti = e.Argument as ThreadInfo;
            DatabaseProvider provider = ti.providerCol[0];
            if (provider == null) throw new System.Exception("Could not find the database provider.");

            backWorker.ReportProgress(10, "Loading data...");

            var result = provider.ExecuteSelect(ti.QueryText);
            // The result object is passed as progress state, so OnWorkEvent receives its
            // ToString() text at 100.
            backWorker.ReportProgress(100, result);
            e.Result = result;

        }
        
    }
}
