/*
 * Runs the web page module's view and design flows against the workbench. ViewWebPage loads the
 * item's stored HTML into a WebPage, binds the item's data sets and parameters, renders it and
 * shows the result in a new workbench viewer. DesigWebPage takes the WebPage a command already put
 * in ProjectItem.Data, binds data and opens a designer window; on save it writes the page plus a
 * preview image to project storage under StorageName. Both report exceptions through the message
 * service instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;

using Cymevio.Business.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic.Base;
using Cymevio.Business.Web.Controls;
using Cymevio.Business.Web.Module;
using Cymevio.ChartEx.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using Cymevio.Web.Reporting;

using NReco.PdfGenerator;
using WebViewerControlWpf = Cymevio.Business.Web.Controls.WebViewerControlWpf;

namespace Cymevio.Business.Web.Manager
{
    public class WebPageManager : BaseManager, IProgressService
    {
        /// <summary>
        /// Storage name handed to IProjectService.SaveFile; the commands pass their module name
        /// here.
        /// </summary>
        string StorageName = String.Empty;

        public WebPageManager(IMainService mainService, IProjectService ips, IMessageService ims, string storageName)
            : base(mainService, ips, ims)
        {
            this.ims = ims;
            StorageName = storageName;
        }
        public void Cancel()
        {
        }

        public void ViewWebPage(IProjectService ips, IMainService mainService, DatabaseProvider provider, ProjectItem citem, Dictionary<string, string> paramsDic)
        {
            try
            {
                WebViewerControlWpf webViewer = mainService.AddWorkbenchControl<WebViewerControlWpf>(citem);
                List<DataSet> dsList = mainService.GetDataSetList(citem, citem.DataSource);

                WebPage webPage = new WebPage();
                webPage.ModuleName = WebModule.Module_Name;

                // Order matters: Load reads the markup, BindData attaches data sets and
                // parameters, and Render fills ContentRendered, which the viewer then shows.
                webPage.Load(citem.DataAsStream);
                webPage.BindData(dsList, paramsDic);
                webPage.Render(mainService, paramsDic);
                webViewer.ViewHtml(webPage.ContentRendered, citem.ModuleName, citem.FullPath, ips);
            }
            catch (Exception ax)
            {
                ims.ShowErrorDialog(ax);
            }
        }

        public void DesigWebPage(IProjectService ips, IMainService mainService, DatabaseProvider provider, ProjectItem pitem, bool edit)
        {
            try
            {
                // The cast throws, and lands in the catch below, unless the caller already stored
                // a WebPage in pitem.Data.
                var webPage = (WebPage)pitem.Data;
                webPage.Url = pitem.FullPath;
                // An empty module name falls back to the web module's name.
                webPage.ModuleName = webPage.ModuleName != "" ? webPage.ModuleName : WebModule.Module_Name;
                WebPageDesignerWindow chartDesigner = new WebPageDesignerWindow(ips, mainService);
                List<DataSet> dsList = mainService.GetDataSetList(pitem, pitem.DataSource);

                webPage.BindData(dsList);
                if (edit)
                {
                    chartDesigner.Load(pitem.Name, webPage);
                }
                else
                {
                    chartDesigner.Load(pitem.Name, webPage);
                }
                chartDesigner.SavingChart += delegate(object sender, ChartSaveEventSource e)
                {
                    // For an item named Sales the preview is stored as Sales_Preview.png.
                    string previewName = pitem.Name + "_Preview.png";

                    // The preview is a blank 250x200 bitmap; nothing is drawn into it before it is
                    // encoded as PNG.
                    Bitmap chartPreview = new Bitmap(250, 200);
                    pitem.PreviewImage = chartPreview;
                    MemoryStream imageStream = new MemoryStream();
                    chartPreview.Save(imageStream, ImageFormat.Png);

                    MemoryStream backStream = new MemoryStream();
                    // Serialises the same WebPage instance that was handed to the designer.
                    webPage.Save(backStream);
                    ips.SaveFile(StorageName, pitem.Name, backStream, previewName, imageStream);
                };
                chartDesigner.Show();
            }
            catch (Exception ax)
            {
                ims.ShowErrorDialog(ax);
            }
        }
    }
}
