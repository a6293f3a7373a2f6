/*
 * Provides progress reporting and cancellation for import and export work. Subclasses raise one of
 * three events: FireEvent with a Status reports a step, FireEvent without one uses a simpler step
 * event, and FireFinishEvent signals the end. Each is skipped when nobody has subscribed.
 */
namespace Cymevio.Common.Framework.Base
{
    public class BaseIEManager
    {
        public delegate void DataEventHandler(object sender, int step, string msg, Status status);

        /// <summary>
        /// The aliases share values with the five base members, so Processing, Updating and
        /// IN_PROGRESS all equal 1 and cannot be separate case labels in one switch.
        /// </summary>
        public enum Status
        {
            Started = 0,
            Continue = 1,
            Finished = 2,
            Error = 3,
            Cancel = 4,
            // Names the import and export managers use.
            ActionStarting = Started, IN_PROGRESS = Continue, Processing = Continue, Progessing = Continue, Updating = Continue,
            COMPLETED = Finished, Complete = Finished, Failed = Error, Inconsistent = Error, ActionNotSupported = Error,
            Canceled = Cancel, Cancelled = Cancel
        }

        /// <summary>
        /// Set by CancelImport and never cleared in this class, so long-running code must poll it.
        /// </summary>
        public bool cancelImport = false;

        // Data Import / Export
        public event DataEventHandler OnEvent;

        public void FireEvent(int step, string msg, Status status)
        {
            if (OnEvent != null)
            {
                OnEvent(this, step, msg, status);
            }
        }

        public delegate void EIEventHandler(object sender, int step, string msg);
        public event EIEventHandler OnEIEvent;

        public delegate void EIEventFinisHandler(object sender, string msg);
        public event EIEventFinisHandler OnEIEventFinished;

        public void FireEvent(int step, string msg)
        {
            if (OnEIEvent != null)
            {
                OnEIEvent(this, step, msg);
            }
        }

        public void FireFinishEvent(string msg)
        {
            if (OnEIEventFinished != null)
            {
                OnEIEventFinished(this, msg);
            }
        }

        public virtual void CancelImport()
        {
            cancelImport = true;
        }
    }
}
