/*
 * Base class for visualiser jobs that run on a BackgroundWorker. A subclass calls InitBackWorker,
 * as SQLQueryWorker does in its constructor, and overrides backWorker_DoWork. Callers then start
 * the job with ExecuteJob. Progress reaches subscribers as OnWorkEvent, and completion as
 * OnFinishedEvent carrying the result, an error, or "Cancelled.".
 */
using System;
using System.ComponentModel;

namespace Cymevio.Dashboard.Core.Logic
{
    public class BaseVisualiserWorker
    {
        public delegate void WorkEventHandler(object source, int step, string msg);

        public delegate void FinishedEventHandler(object source, object result, Exception exp);

        protected BackgroundWorker backWorker;

        /// <summary>
        /// InitBackWorker must run first, or backWorker is null and this throws. Starting a job
        /// while one is still running throws InvalidOperationException, and ti becomes e.Argument
        /// in DoWork.
        /// </summary>
        public virtual void ExecuteJob(ThreadInfo ti)
        {
            // Start The Job from Here.
            backWorker.RunWorkerAsync(ti);
        }

        public event WorkEventHandler OnWorkEvent;

        public event FinishedEventHandler OnFinishedEvent;

        /// <summary>
        /// The null check makes a repeat call do nothing, so the handlers are attached only once
        /// and no event fires twice.
        /// </summary>
        protected void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;

                backWorker.DoWork +=
                    new DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged +=
                    new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }

        /// <summary>
        /// Subscribe to OnFinishedEvent before starting a job, because the event is invoked without
        /// a null check.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // First, handle the case where an exception was thrown.
            if (e.Error != null)
            {
                // On failure the result argument holds only the message text, so handlers tell
                // success from failure by whether exp is null.
                OnFinishedEvent(this, e.Error.Message, e.Error);
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user canceled the operation.
                OnFinishedEvent(this, "Cancelled.", null);
            }
            else
            {
                // Finally, handle the case where the operation succeeded.
                if (e.Result != null)
                {
                    OnFinishedEvent(this, e.Result, null);
                }
                else
                {
                    OnFinishedEvent(this, null, null);
                }
            }
        }

        /// <summary>
        /// The state object is passed on as its ToString text, or as an empty string when there is
        /// none. OnWorkEvent needs a subscriber for the same reason as above.
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                OnWorkEvent(this, e.ProgressPercentage, e.UserState.ToString());
            }
            else
            {
                OnWorkEvent(this, e.ProgressPercentage, string.Empty);
            }
        }

        /// <summary>
        /// Subclasses must override this. The base version throws, and the exception reaches
        /// subscribers as an error through RunWorkerCompleted.
        /// </summary>
        protected virtual void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            throw new Exception("baseLinqManager:Development Exception.");
        }
    }
}
