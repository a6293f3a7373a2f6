/*
 * Hosts a web page component in Windows Forms through a WebViewerWin that fills the control.
 * LoadVisualizer creates the WebPage and, when the component has a name, loads its definition and
 * project item from the Web module. _VisualizeItem then does one of two things: it binds the
 * request parameters and opens the item's URL, or it binds the data sets of the project item's
 * data source, renders the page and shows the produced HTML. The second constructor runs
 * InitControl and a first redraw at once, and the designer class exposes the WebBrowser panel for
 * design-time editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Cymevio.Dashboard.Core.Data;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Web.Reporting;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Controls;
using Cymevio.ChartEx.Controls;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Visualizer for a web page component.
    /// </summary>
    [Designer(typeof(WebPageComponentDesigner))]
    public class WebPageComponentWin : BaseComponent
    {
        private WebDComponent webitem;
        /// <summary>
        /// Created by LoadVisualizer; every redraw outside design mode uses it, so LoadVisualizer
        /// must run before the first such redraw.
        /// </summary>
        private WebPage webPage;
        System.ComponentModel.IContainer components;
        private WebViewerWin webViewerControl;
        private Panel webBrowser1;

        public WebPageComponentWin()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public WebPageComponentWin(BaseDComponent bdc, bool designMode)
            : this()
        {
            // The as cast leaves webitem null for any other component type.
            this.webitem = bdc as WebDComponent;
            this.InitControl(null, null, null, null, this.webitem);
            this.VisualizeItem(designMode);

        }
        private const string ModuleName = "Web";

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent vitem)
        {
            base.InitControl(dbService, ips, mainService, ifsp, vitem);

            this.webitem = vitem as WebDComponent;

        }

        public override void LoadVisualizer()
        {
            try
            {
                this.webPage = new WebPage();
                // A component with no name keeps the empty WebPage and skips loading, so projItem
                // is not set here.
                if (webitem.Name == string.Empty)
                    return;
                this.projItem = this.ips.GetProjectItem(ModuleName, webitem.Name);
                var stream = this.ips.GetFile(ModuleName, webitem.Name);
                this.webPage.Load(stream);
            }
            catch (Exception ex)
            {
                // Load errors are shown in the control instead of being rethrown, so the caller
                // carries on.
                ShowError(ex);
            }

        }
        protected override void _VisualizeItem(bool designMode)
        {
            ShowInfo("Navigation...", 30);
           
            // In design mode only the first status message appears; nothing is bound or rendered.
            if (designMode)
                return;

            ShowInfo("Rendering......", 50);
            var reqPars = ids.GetPrameters();
            
            if (this.webitem.UseUrl)
            {
                this.webPage.Url = this.webitem.Url;
                // In URL mode no data sets are bound, only the request parameters; the viewer is
                // then pointed at webPage.Url as it stands after RenderUrl.
                this.webPage.BindData(null, reqPars);
                this.webPage.RenderUrl();
                this.webViewerControl.ViewSource(this.webPage.Url);
                return;
            }
            // The data source comes only from the project item; the component's own DataSource is
            // not read on this path.
            var dataSource = this.projItem.DataSource != string.Empty ? this.projItem.DataSource : "";
            List<DataSet> dslist = this.ids.GetDataSetList(null, dataSource, reqPars);
            this.webPage.BindData(dslist, reqPars);
            
           
            this.webPage.Render(null, reqPars);

            // The rendered HTML is handed to the viewer as text rather than opened as an address.
            this.webViewerControl.ViewHtml(this.webPage.ContentRendered);

           
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webViewerControl = new WebViewerWin();
            this.SuspendLayout();
            // 
            // webViewerControl
            // 
            this.webViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webViewerControl.Location = new System.Drawing.Point(0, 0);
            this.webViewerControl.Name = "webViewerControl";
            this.webViewerControl.Size = new System.Drawing.Size(467, 324);
            this.webViewerControl.TabIndex = 0;
            // 
            // WebPageComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.Controls.Add(this.webViewerControl);
            this.Name = "WebPageComponent";
            this.Size = new System.Drawing.Size(467, 324);
            this.ResumeLayout(false);

        }

        
        /// <summary>
        /// Gives the designer access to the panel field that it passes to EnableDesignMode.
        /// </summary>
        public System.Windows.Forms.Panel WebBrowser
        {
            get { return webBrowser1; }
            set { webBrowser1 = value; }
        }
        #endregion

    }

    public class WebPageComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(System.ComponentModel.IComponent comp)
        {
            base.Initialize(comp);
            var webpageComp = (WebPageComponentWin)comp;
            // Makes the WebBrowser panel selectable and editable on its own at design time.
            this.EnableDesignMode(webpageComp.WebBrowser, "WebBrowser");

        }
    }
}
