/*
 * Shows and exports web reports built from stored HTML templates. ViewWebReport renders the item's
 * page with its data sets, shows the HTML in a workbench viewer, then converts the same HTML to
 * PDF with NReco's HtmlToPdfConverter, writes it to a temporary .pdf file and points the viewer at
 * that file. ExportWebReport runs the same load, bind and render from a template string and one
 * DataSet and returns the PDF bytes without any UI. DesigWebPage opens the designer and saves page
 * and preview through project storage.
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
    public class WebReportManager : BaseManager, IProgressService
    {
        string StorageName = String.Empty;

        public WebReportManager(IMainService mainService, IProjectService ips, IMessageService ims, string storageName)
            : base(mainService, ips, ims)
        {
            this.ims = ims;
            StorageName = storageName;
        }
        public void Cancel()
        {
        }

        public void ViewWebReport(IProjectService ips, IMainService mainService, DatabaseProvider provider, ProjectItem citem)
        {
            try
            {
                WebViewerControlWpf webViewer = mainService.AddWorkbenchControl<WebViewerControlWpf>(citem);
                List<DataSet> dsList = mainService.GetDataSetList(citem, citem.DataSource);

                WebPage webPage = new WebPage();
                webPage.Load(citem.DataAsStream);
                webPage.BindData(dsList);
                // Render gets no parameter dictionary here, unlike in ExportWebReport.
                webPage.Render(mainService);
                webViewer.ViewHtml(webPage.ContentRendered, citem.ModuleName);
                // The PDF is generated from the rendered HTML, so it carries the bound data.
                byte[] bytes = new HtmlToPdfConverter().GeneratePdf(webPage.ContentRendered);

                String tmpFile = TempFileHelper.CreateTmpFile(true) + ".pdf";
                File.WriteAllBytes(tmpFile, bytes);
                webViewer.ViewSource(tmpFile);
            }
            catch (Exception ax)
            {
                ims.ShowErrorDialog(ax);
            }
        }

        public byte[] ExportWebReport(DataSet ds, String htmlContent, Dictionary<string, string> paramsDic)
        {
            // BindData takes a list, so the single DataSet is wrapped in a one-element list.
            List<DataSet> set = new List<DataSet>(1);
            set.Add(ds);
            WebPage webPage = new WebPage();
            webPage.Load(htmlContent);
            webPage.BindData(set, paramsDic);
            // Null is passed for the main service, so rendering here runs with no workbench.
            webPage.Render(null, paramsDic);
            var converter = new HtmlToPdfConverter();
            // Replaces the converter's margins; only Top 18 and Bottom 20 are set, Left and Right
            // stay as a fresh PageMargins has them.
            converter.Margins = new PageMargins();
            converter.Margins.Bottom = 20;
            converter.Margins.Top = 18;
            return converter.GeneratePdf(webPage.ContentRendered);
        }

        public void DesigWebPage(IProjectService ips, IMainService mainService, DatabaseProvider provider, ProjectItem pitem, bool edit)
        {
            try
            {
                // Unlike WebPageManager.DesigWebPage, this sets neither Url nor ModuleName on the
                // page before binding.
                var webPage = (WebPage)pitem.Data;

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
                    string previewName = pitem.Name + "_Preview.png";

                    // Saves a blank 250x200 preview named after the item with _Preview.png
                    // alongside the page.
                    Bitmap chartPreview = new Bitmap(250, 200);
                    pitem.PreviewImage = chartPreview;
                    MemoryStream imageStream = new MemoryStream();
                    chartPreview.Save(imageStream, ImageFormat.Png);

                    MemoryStream backStream = new MemoryStream();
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
