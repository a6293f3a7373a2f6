/*
 * WPF visualizer that plays a media file. After InitControl stores the component through the base
 * class, _VisualizeItem runs outside design mode only. It passes the MediaComponent's Source
 * through the base GetParameterValues, builds a Uri from the result and starts playback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Controls.Logic;
using Cymevio.Dashboard.Core;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for MediaComponentWpf.xaml
    /// </summary>
    public partial class MediaComponentWpf : BaseComponentWpf
    {
        bool InitFailed = false;
        string errMsg = string.Empty;
        readonly string ModuleName = "Media";

        public MediaComponentWpf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The service arguments are not stored here, so InitControl is still needed before
        /// visualizing.
        /// </summary>
        public MediaComponentWpf(BaseDComponent bdc,
            IProjectService ips, IDashboardService ids,
            IMainService mainService, IFrameworkServiceProvider ifsp)
        {
            InitializeComponent();
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService,
            IFrameworkServiceProvider ifsp, BaseDComponent comp)
        {
            base.InitControl(dbService, ips, mainService, ifsp, comp);
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (InitFailed)
                return;

            if (!designMode)
            {
                // The cast throws if comp is not a MediaComponent, and the Uri constructor throws
                // if the resolved text is not a valid URI.
                mediaElement.Source = new Uri(GetParameterValues(((MediaComponent)comp).Source));
                mediaElement.Play();
            }
        }
    }
}
