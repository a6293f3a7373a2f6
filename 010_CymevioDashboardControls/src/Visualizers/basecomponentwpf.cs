/*
 * Base WPF control for dashboard visualizers. InitControl stores the component and the services,
 * and must run before anything else because the timer and the parameter lookup read them.
 * VisualizeItem wraps the subclass's _VisualizeItem hook between BeginLoad and EndLoad on
 * ComponentVisualizer and routes any exception to its OnError. When the component has its timer
 * enabled, a DispatcherTimer re-runs the hook periodically, with a flag that stops ticks from
 * overlapping. GetParameterValues replaces dashboard parameter names found in query text with
 * their current values.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Project;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using System;
using System.Windows.Controls;
using Cymevio.Dashboard.Controls;
using Cymevio.Dashboard.Controls.Logic;
using System.Windows.Markup;
using System.Collections.Generic;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public class BaseComponentWpf : UserControl, IDWidget, IVisualizerControl, IDisposable
    {
        #region VARIABLES
        public BaseDComponent comp;

        public IDashboardService ids;

        public IFrameworkServiceProvider ifsp;

        public IMainService mainService;


        public IComponentVisualizer compVisualizer;

        public IProjectService ips;

        public Cymevio.Business.Data.Base.ProjectItem projItem;

        public IVisualizerSetup visSetup;

        public bool DesignMode { get; set; }

        public IComponentVisualizer ComponentVisualizer { get; set; }

        /// <summary>
        /// When false, both VisualizeItem overloads return at once. Timer ticks do not check this
        /// flag.
        /// </summary>
        public bool CanVisualize = true;
        protected bool showProgress = true;

        #endregion

        #region TIMER
        private System.Windows.Threading.DispatcherTimer dispatcherTimer;
        /// <summary>
        /// True while a tick is running the hook. A tick that arrives in that time is dropped, not
        /// queued.
        /// </summary>
        private bool _IsWorkingShield;

        /// <summary>
        /// Reads comp, so it requires InitControl to have set the component. For example,
        /// TimerInMinutes = 5 gives a five-minute interval, since the TimeSpan arguments are days,
        /// hours, minutes, seconds.
        /// </summary>
        public void Timer()
        {
            //Stop a previously created timer so that only one keeps ticking.
            if (dispatcherTimer != null)
                dispatcherTimer.Stop();

            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();

            //Make sure that just one timer handler is added. Remove and Add...
            dispatcherTimer.Tick -= new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);

            //This is in minutes...
            dispatcherTimer.Interval = new TimeSpan(0, 0, comp.TimerInMinutes, 0);
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Re-runs the hook with the DesignMode saved by the last VisualizeItem call. Unlike
        /// VisualizeItem, it does not call BeginLoad or EndLoad, but errors are still reported.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (_IsWorkingShield)
                return;

            _IsWorkingShield = true;
            try
            {
                _VisualizeItem(DesignMode);
            }
            catch (Exception exp1)
            {
                ShowError(exp1);
            }
            finally
            {
                _IsWorkingShield = false;
            }
        }

        /// <summary>
        /// Does nothing if Timer has never created a timer.
        /// </summary>
        public void TimerStart()
        {
            if (dispatcherTimer != null)
                dispatcherTimer.Start();
        }
        public void TimerStop()
        {
            if (dispatcherTimer != null)
                dispatcherTimer.Stop();
        }
        #endregion

        #region PROPERTIES
        public bool CanTransform { get; set; }
        #endregion

        #region VISUALIZATION
        /// <summary>
        /// Parameters have already been set. Now we simply load the data.
        /// </summary>
        public virtual void VisualizeItem()
        {
            if (!CanVisualize)
                return;

            VisualizeItem(DesignMode);
        }
        #endregion

        #region PROGRESS
        /// <summary>
        /// Signals the ComponentVisualizer property, not the compVisualizer field, and does nothing
        /// while that property is null.
        /// </summary>
        public void StartProgress()
        {
            if (ComponentVisualizer != null)
                ComponentVisualizer.BeginLoad();
        }

        public void StopProgress()
        {
            if (ComponentVisualizer != null)
                ComponentVisualizer.EndLoad();
        }

        public void ShowError(Exception exp)
        {
            if (ComponentVisualizer != null)
                ComponentVisualizer.OnError(exp);
        }
        #endregion

        #region INITIALIZATION
        /// <summary>
        /// Set the params on visualizing a component.
        /// </summary>
        /// <param name="dbService"></param>
        /// <param name="ips"></param>
        /// <param name="mainService"></param>
        /// <param name="ifsp"></param>
        /// <param name="comp"></param>
        public virtual void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent comp)
        {
            // The component is assigned before Timer runs, because Timer reads its interval from
            // comp.
            this.comp = comp;
            this.ids = dbService;
            this.ifsp = ifsp;
            this.ips = ips;
            this.mainService = mainService;
            if (this.comp.TimerIsEnabled)
                this.Timer();

        }
        #endregion

        #region VISUALIZING
        public virtual void VisualizeItem(bool designMode)
        {
            if (!CanVisualize)
                return;

            // Saved so that later timer ticks render in the same mode.
            DesignMode = designMode;
            try
            {
                StartProgress();
                _VisualizeItem(DesignMode);
            }
            catch (Exception exp1)
            {
                ShowError(exp1);
            }
            finally
            {
                // EndLoad runs even after a failure, and after OnError has been called.
                StopProgress();
            }
        }

        /// <summary>
        /// Subclasses override this to do the actual rendering. The base version does nothing.
        /// </summary>
        protected virtual void _VisualizeItem(bool designMode)
        { }

        public virtual void LoadVisualizer()
        { }
        #endregion

        #region RUN-PARAMETER
        public string GetParameterValues(string QueryText)
        {
            Dictionary<string, string> prms = ids.GetPrameters();

            string QueryText1 = QueryText;

            foreach (string s in prms.Keys)
            {
                string paramName = s;

                if (!paramName.StartsWith("@"))
                {
                    paramName = "@" + s;
                }
                if (QueryText.Contains(paramName))
                {
                    QueryText1 = QueryText1.Replace(paramName, prms[s]);
                }
            }
            return QueryText1;
        }
        #endregion

        #region EVENTS
        public void OnClick()
        {
        }
        #endregion

        #region IDISPOSABLE
        /// <summary>
        /// Stops the refresh timer so it no longer re-renders this control.
        /// </summary>
        public void Dispose()
        {
            if(dispatcherTimer != null)
                dispatcherTimer.Stop();
        }
        #endregion
    }
}
