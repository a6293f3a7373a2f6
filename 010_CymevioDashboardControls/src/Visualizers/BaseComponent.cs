/*
 * Base WinForms user control for dashboard visualizers. InitControl stores the dashboard, project
 * and framework services with the component definition. The public VisualizeItem then wraps the
 * overridable _VisualizeItem with info and progress calls, and any exception goes to ShowError,
 * which passes it to ComponentVisualizer.OnError. GetParameterValues puts the dashboard's current
 * parameter values into query text. Subclasses override InitControl, calling base, and
 * _VisualizeItem; InitControl must run first because GetParameterValues reads ids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Database.Base;
using System.Data.Common;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Controls.Logic;
using Cymevio.Business.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public partial class BaseComponent : UserControl, IDWidget, IVisualizerControl
    {
        public BaseDComponent comp = null;
        public IDashboardService ids = null;
        public IFrameworkServiceProvider ifsp = null;
        public IProjectService ips = null;
        public IComponentVisualizer ComponentVisualizer { get; set; }
        public ProjectItem projItem = null;
        public IVisualizerSetup visSetup = null;
        /// <summary>
        /// When false, both VisualizeItem overloads return without reaching _VisualizeItem.
        /// </summary>
        public bool CanVisualize = true;

        /// <summary>
        /// Gates every info and progress call made around _VisualizeItem in VisualizeItem(bool).
        /// </summary>
        protected bool showProgress = true;

        public BaseComponent()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs a runtime visualization, meaning designMode is false.
        /// </summary>
        public virtual void VisualizeItem()
        {
            if (CanVisualize)
                VisualizeItem(false);
        }

        #region utilities
        public void AddInfoControl()
        {
        }


        public void InfoControlToFront()
        {
            AddInfoControl();
        }

        public void InfoControlToBack()
        {
        }

        public void StartProgress()
        {
        }

        public void StopProgress()
        {
        }

        public void ShowInfo(string msg, int step)
        {
        }

        /// <summary>
        /// Progress is stopped before reporting; with no ComponentVisualizer set, the exception is
        /// not passed on anywhere.
        /// </summary>
        public void ShowError(Exception exp)
        {
            StopProgress();
            if (ComponentVisualizer != null)
                ComponentVisualizer.OnError(exp);
        }
        #endregion

        /// <summary>
        /// The mainService argument is accepted but not kept in a field.
        /// </summary>
        public virtual void InitControl(IDashboardService dbService,IProjectService ips, IMainService mainService,
            IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            this.comp = item;
            this.ids = dbService;
            this.ifsp = ifsp;
            this.ips = ips;
        }

        /// <summary>
        /// Will be invoked after finishing all the data loading, etc.
        /// </summary>
        public virtual void VisualizeItem(bool designMode)
        {
            if (!CanVisualize)
                return;

            try
            {
                if(showProgress)
                    InfoControlToFront();

                if(showProgress)
                    StartProgress();

                // Exceptions from a subclass's _VisualizeItem are caught below, so callers never
                // see them. InfoControlToBack is skipped on error, while StopProgress still runs
                // in finally.
                _VisualizeItem(designMode);

                if(showProgress)
                    InfoControlToBack();
            }
            catch (Exception exp)
            {
                ShowError(exp);
            }
            finally
            {
                if(showProgress)
                StopProgress();
            }
        }

        protected virtual void _VisualizeItem(bool designMode)
        {

        }

        public virtual void LoadVisualizer()
        {
        }

        public string GetParameterValues(string QueryText)
        {
            Dictionary<string, string> parameters = ids.GetPrameters();
            string QText = QueryText;

            //Now we will go each parameter and replace with ourselves
            foreach (string key in parameters.Keys)
            {
                string paramName = key;
                if (!paramName.StartsWith("@"))
                    paramName = "@" + key;

                // Containment is tested against the original QueryText, not the text already
                // changed by earlier replacements.
                if (QueryText.Contains(paramName))
                    QText = QText.Replace(paramName, parameters[key]);
            }
            return QText;
        }

        public void OnClick()
        {
        }
    }
}
