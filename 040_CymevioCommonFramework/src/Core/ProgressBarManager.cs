/*
 * Shows progress to the user in two ways. Show or Start opens a ProgressBarDialog bound to an
 * IProgressService, StatusInfo pushes steps to it, and Close or Stop disposes it. The second way
 * uses StartProgressBar, which sets operationInProgress and starts ProgressBarThread. That thread
 * shows a ProgressBarWindow modally and queues DoProgressWork on the thread pool. DoProgressWork
 * polls progressText and progressStep until the user aborts, which cancels the service, or until
 * StopProgressBar clears the flag. These fields, together with iproservice, are the state the
 * threads share.
 */
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Framework.Services;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.Common.Framework.Core
{
    public class ProgressBarManager : IProgressBarService
    {
        /// <summary>
        /// The polling loop ends once this becomes false.
        /// </summary>
        bool operationInProgress = false;
        ProgressBarDialog progBar;
        Control parent = null;
        string progressTitle = "Status";
        /// <summary>
        /// The latest status text and step, written by StatusInfo and read by the polling loop.
        /// </summary>
        string progressText = "";
        int progressStep = 1;
        /// <summary>
        /// Set only in Show. The polling thread calls Cancel on it when the user aborts.
        /// </summary>
        IProgressService iproservice;
        public ProgressBarManager()
        {
        }
        public void Start(IProgressService cancelService, string title, string msg)
        {
            Show(cancelService, title, msg, null);
        }
        bool isCanceled = false;
        public void Show(IProgressService cancelService, string title, string msg, Window parent)
        {
            this.parent = parent;
            iproservice = cancelService;
            iproservice = cancelService;
            progBar = new ProgressBarDialog(title, cancelService);
            // Starts the dialog at step 0 with the initial message.
            progBar.StepContinue(0, msg);
            if (parent != null)
            {
                progBar.Show();
            }
            else
            {
                progBar.Show();
            }
            progBar.Refresh();
        }

        public void StatusInfo(int step, string msg)
        {
            // Stored even when no dialog is open, so the polling loop still picks up the latest
            // status.
            progressText = msg;
            progressStep = step;
            if (progBar != null)
                progBar.StepContinue(step, msg);
        }
        public void Close()
        {
            if (progBar != null)
            {
                progBar.Dispose();
                // Cleared after disposing, so a repeated Close does nothing.
                progBar = null;
            }
        }

        public void Stop()
        {
            Close();
        }
        /// <summary>
        /// Starts the progress bar
        /// </summary>
        /// <param name="showProgress"></param>
        private void StartProgressBar(bool showProgress, System.Windows.Forms.Control parent)
        {
            if (!showProgress)
                return;
            progressText = "Please wait...";
            operationInProgress = true;
            Thread progressThread = new Thread(new ParameterizedThreadStart(ProgressBarThread));
            // A background thread does not keep the process alive on exit.
            progressThread.IsBackground = true;
            progressThread.Start(parent);
        }

        /// <summary>
        /// Stops the progress bar thread.
        /// </summary>
        private void StopProgressBar(bool showProgress, System.Windows.Forms.Control parent)
        {
            operationInProgress = false;
        }

        public void ProgressBarThread(object obj)
        {
            ProgressBarWindow progressbarWindow = new ProgressBarWindow(progressTitle,iproservice);
            // The worker is queued before ShowDialog because ShowDialog blocks this thread until
            // the window closes.
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoProgressWork), progressbarWindow);
            progressbarWindow.ShowDialog();
        }

        private void DoProgressWork(object status)
        {
            // The window itself serves as the callback.
            IProgressCallback callback = status as IProgressCallback;
            try
            {
                callback.Begin(0, 100);
                // Reaching 95 resets i to 0, after which it steps to 5, so the count never ends
                // the loop. Only an abort or a cleared operationInProgress exits it.
                for (int i = 0; i < 100; i += 5)
                {
                    callback.SetText(this.progressText);
                    callback.StepTo(this.progressStep);
                    if (callback.IsAborting)
                    {
                        isCanceled = true;
                        iproservice.Cancel();
                        callback.End();
                        break;
                    }
                    if (!operationInProgress)
                    {
                        callback.StepTo(100);
                        callback.End();
                        break;
                    }
                    Thread.Sleep(100);
                    // Checking again after the 100 ms sleep makes an abort take effect within one
                    // wait.
                    if (callback.IsAborting)
                    {
                        isCanceled = true;
                        iproservice.Cancel();
                        callback.End();
                        break;
                    }
                    if (i >= 95) i = 0;
                }

                return;
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (ThreadInterruptedException)
            {
                return;
            }
            finally
            {
                // The finally block ends the callback and pumps messages on every exit, including
                // the two caught exceptions.
                if (callback != null)
                    callback.End();
                System.Windows.Forms.Application.DoEvents();
            }

        }


    }
}
