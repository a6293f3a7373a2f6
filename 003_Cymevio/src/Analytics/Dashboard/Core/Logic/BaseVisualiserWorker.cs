/*
 * Base for running a job on a BackgroundWorker and reporting back through two events. A subclass
 * calls InitBackWorker and overrides backWorker_DoWork. Callers attach OnWorkEvent and
 * OnFinishedEvent, then call ExecuteJob, which passes a ThreadInfo as the worker argument.
 * Progress reports become OnWorkEvent calls, and completion becomes one OnFinishedEvent call.
 */
using System;
using System.ComponentModel;
using Cymevio.Dashboard.Core.Logic;
namespace Cymevio.Analytics.Dashboard.Core.Logic
{
    public class BaseVisualiserWorker
    {
        public delegate void WorkEventHandler(object source, int step, string msg);
        public delegate void FinishedEventHandler(object source, object result, Exception exp);

        public event WorkEventHandler OnWorkEvent;
        public event FinishedEventHandler OnFinishedEvent;

        protected BackgroundWorker backWorker;

        public BaseVisualiserWorker()
        {
        }

        /// <summary>
        /// Creates and wires the worker once, and later calls do nothing. If this was never called,
        /// ExecuteJob fails with NullReferenceException.
        /// </summary>
        protected void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On error, the result is the error message and the exception is passed along.
            // Cancellation gives the text "Cancelled.", and otherwise the job's result or null is
            // passed. Both events are raised without a null check, so a missing handler throws.
            if (e.Error != null)
                OnFinishedEvent(this, e.Error.Message, e.Error);
            else if (e.Cancelled)
                OnFinishedEvent(this, "Cancelled.", null);
            else if (e.Result != null)
            {
                OnFinishedEvent(this, e.Result, null);
            }
            else
                OnFinishedEvent(this, null, null);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
                OnWorkEvent(this, e.ProgressPercentage, e.UserState.ToString());
            else
                OnWorkEvent(this, e.ProgressPercentage, string.Empty);
        }

        protected virtual void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            throw new System.Exception("baseLinqManager:Development Exception.");
        }

        public virtual void ExecuteJob(ThreadInfo ti)
        {
            backWorker.RunWorkerAsync(ti);
        }

    }
}
