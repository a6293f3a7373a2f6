/*
 * Shows a PowerView table for a dashboard item through a WPF table viewer. LoadVisualizer
 * deserializes the stored PowerView and loads its project item, and _VisualizeItem then binds
 * query data to the view and renders it. Any load error sets InitFailed, after which visualization
 * does nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Markup;
using System.IO;

using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Core;
using Cymevio.Table.Core.Controls;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Table.Core.Data;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public partial class PowerViewComponentWpf : BaseComponentWpf
    {
        private PowerView powerView = null;
        private bool InitFailed = false;

        public PowerViewComponentWpf()
        {
            InitializeComponent();
        }

        public override void LoadVisualizer()
        {
            // An unnamed component or design mode leaves powerView null, which _VisualizeItem
            // treats like a failed load.
            if (comp.Name == "")
            {
                return;
            }

            if (DesignMode)
            {
                return;
            }

            try
            {
                projItem = ips.GetProjectItem(comp.ModuleName, comp.Name);
                
                Stream stream = ips.GetFile(comp.ModuleName, comp.Name);

                powerView = PowerView.Deserialize(stream);
            }
            catch (Exception e)
            {
                ShowError(e);
                this.InitFailed = true;
            }
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (InitFailed || powerView == null)
            {
                return;
            }

            // The viewer gets only the service provider, project item and PowerView; data arrives
            // later through BindData.
            powerTableViewerControl1.InitControl(null, null, null, null, ifsp, projItem, this.powerView);

            if (!designMode)
            {
                string e = string.Empty;

                Dictionary<string, string> pars = ids.GetPrameters();
                // The component's DataSource wins when non-empty; otherwise the project item's is
                // used.
                string ds = comp.DataSource != string.Empty ? comp.DataSource : projItem.DataSource;

                DataSet data = ids.GetDataSet(ds, pars, false);

                if (e.Length > 0)
                {
                    throw new Exception(e);
                }

                powerTableViewerControl1.BindData(powerView, data, "", ips);
                powerTableViewerControl1.Render();
            }

            // Runs in design mode too, after the viewer was initialized without data.
            powerTableViewerControl1.BringIntoView();
        }
    }
}
