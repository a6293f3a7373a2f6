/*
 * Shows a web page component in WPF through webViewerCtrl. LoadVisualizer takes the item from the
 * base component and, when it has a name, loads its page definition and project item from the Web
 * module. Each redraw outside design mode does one of two things. It opens the item's Url
 * directly, or it binds the data sets of the project item's data source and the request parameters
 * to the page, renders it with the main service, and shows the HTML along with the module name,
 * file path and project service.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Cymevio.ChartEx.Controls;
using Cymevio.Dashboard.Core.Data;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Web.Reporting;
using Cymevio.Business.Logic.Renderer;
using Cymevio.ChartEx.Core.Services;
using System.Data.SqlClient;
using System.Windows;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using TheArtOfDev.HtmlRenderer.WPF;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for WebPageComponentWpf.xaml
    /// </summary>
    public partial class WebPageComponentWpf : BaseComponentWpf
    {

        private Cymevio.Web.Reporting.WebPage webPage;
        private WebDComponent webitem;
        private readonly string ModuleName = "Web";

        public WebPageComponentWpf()
        {
            InitializeComponent();
        }

        public override void LoadVisualizer()
        {
            try
            {
                webitem = this.comp as WebDComponent;
                // An unnamed item leaves webPage and projItem unset; the page branch of
                // _VisualizeItem reads both.
                if (webitem.Name == string.Empty)
                    return;

                this.webPage = new WebPage();
                var stream = ips.GetFile(this.ModuleName, webitem.Name);
                projItem = this.ips.GetProjectItem(ModuleName, webitem.Name);

                webPage.Load(stream);
            }
            catch (Exception ex)
            {
                // Load errors are shown in the control rather than rethrown.
                ShowError(ex);
            }
        }
        protected override void _VisualizeItem(bool designMode)
        {
            if (designMode)
                return;

            // A non-empty Url takes precedence over the page definition and is shown as given,
            // with no parameters bound, unlike the Windows Forms version.
            if (this.webitem.Url != string.Empty)
            {
                this.webViewerCtrl.ViewSource(this.webitem.Url);
                return;
            }
            var reqPars = ids.GetPrameters();
            // Only the project item's DataSource is used; an empty value is passed on as the empty
            // string.
            var dataSource = this.projItem.DataSource != string.Empty ? this.projItem.DataSource : "";
            List<DataSet> dslist = this.ids.GetDataSetList(null, dataSource, reqPars);
            this.webPage.BindData(dslist, reqPars);


            // Unlike the URL path, rendering here receives the main service together with the
            // request parameters.
            webPage.Render(this.mainService, reqPars);
            this.webViewerCtrl.ViewHtml(this.webPage.ContentRendered, this.projItem.ModuleName, projItem.FullPath, this.ips);
        }
    }
}
