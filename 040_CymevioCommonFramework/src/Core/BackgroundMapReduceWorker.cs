using System.ComponentModel;

namespace Cymevio.Common.Framework.Core
{
    public class BackgroundMapReduceWorker
    {
        public BackgroundMapReduceWorker()
        {
           
        }
       
       
    }

    /// <summary>
    /// Base for a single background job: subclasses override DoWork, ProgressChanged and
    /// RunWorkerCompleted, which are wired to one BackgroundWorker created at construction.
    /// </summary>
    public class BaseBackWorker
    {
        protected BackgroundWorker backWorker;
        public BaseBackWorker()
        {
            InitBackWorker();
        }
        public void InitBackWorker()
        {
            // The null check keeps a second call from creating another worker or subscribing the
            // handlers twice.
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true; // can be optional
                backWorker.DoWork += this.DoWork;
                backWorker.RunWorkerCompleted += this.RunWorkerCompleted;
                backWorker.ProgressChanged += this.ProgressChanged;
            }
        }

        /// <summary>
        /// Occurs when the background xaction has completed, has been canceled or has raised an exception.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        public virtual void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Occurs when the progress of the background xaction has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs"/> instance containing the event data.</param>
        public virtual void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Processes the object with the parameters given.
        /// </summary>
       
        public void DoStart(object obj)
        {
            // A second start while running is ignored rather than queued; RunWorkerAsync would
            // throw on a busy worker.
            if (backWorker.IsBusy)
                return; // already running
            backWorker.RunWorkerAsync(obj);
        }

        public virtual void DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// Only sets CancellationPending; DoWork overrides must poll it and stop themselves,
        /// otherwise the job runs to the end.
        /// </summary>
        public void Cancel()
        {
            backWorker.CancelAsync();
        }
     
    }
}
