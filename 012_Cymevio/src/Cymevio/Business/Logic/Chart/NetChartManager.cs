/*
 * Loads, shows and designs .mschart charts for project items. ViewChart reads the item's default
 * data set, loads the stored chart definition into a viewer, binds the data and renders it.
 * DesignChart opens the chart designer on a new or stored chart, and saves the chart with a PNG
 * thumbnail when the designer raises SavingChart. Each of these methods catches its errors and
 * shows them through the message service instead of rethrowing.
 */
using System;
using System.Data;
using System.Drawing;
using Cymevio.Business.Charting.Controls;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Logic.Base;
using Cymevio.Business.Framework;
using Cymevio.ChartEx.Controls;
using Cymevio.ChartEx.Core;
using Cymevio.ChartEx.Core.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Logic.Chart
{
    public class NetChartManager : BaseManager,IProgressService,IChartDataService
    {
        /// <summary>
        /// Both ViewChart overloads set these fields. GetData reads pitem, so calling GetData
        /// before either ViewChart fails.
        /// </summary>
        ProjectItem pitem;
        DatabaseProvider provider;
        public NetChartManager(IMainService mainService, IProjectService ips, IMessageService ims)
            : base(mainService, ips, ims)
        {
            
        }

        /// <summary>
        /// This belongs to the progress service that this manager passes to Render; it does nothing
        /// here.
        /// </summary>
        public void Cancel()
        {
        }
        public void ViewChart(DatabaseProvider provider, ProjectItem pitem)
        {
            this.pitem = pitem;
            this.provider = provider;

            try
            {
                // The data is read first, so a data error stops the method before any viewer
                // control is added to the workbench.
                var ds = GetData();

                var chartViewer = MainService.AddWorkbenchControl<NetChartViewerControlWpf>(pitem);
                chartViewer.ToolbarVisible(true);

                var chart = new NetChart();
                chart.Load(chartViewer.Chart, pitem.DataAsStream);
                chartViewer.InitChart(chart);
                chart.ChartInfo.ChartName = pitem.Name;
                chart.BindData(ds);
                // Renders with the viewer's data timer and passes this manager, which implements
                // the progress and chart data interfaces.
                chart.Render(false,chartViewer.ChartViewerWpf.ChartViewerWin.DataTimer,this);
            }
            catch (Exception exc)
            {
                // When there is an inner exception, it is shown instead of the wrapping exception.
                Exception eexc=exc.InnerException != null ? exc.InnerException : exc;
                ims.ShowErrorDialog((eexc));
                return;
            }
        }
        /// <summary>
        /// Runs the same steps on a viewer the caller already has, without the toolbar setup, the
        /// timer or the progress service.
        /// </summary>
        public void ViewChart(NetChartViewerControlWpf chartViewer, DatabaseProvider provider, ProjectItem pitem)
        {
            this.pitem = pitem;
            this.provider = provider;

            try
            {
                var ds = GetData();

                var chart = new NetChart();
                chart.Load(chartViewer.Chart, pitem.DataAsStream);
                chartViewer.InitChart(chart);
                chart.ChartInfo.ChartName = pitem.Name;
                chart.BindData(ds);
                chart.Render(false);
            }
            catch (Exception exc)
            {
                Exception eexc = exc.InnerException != null ? exc.InnerException : exc;
                ims.ShowErrorDialog((eexc));
                return;
            }
        }
        public void DesignChart(DatabaseProvider provider, ProjectItem item, bool edit)
        {
            NetChartDesigner chartDesigner;
            NetChart netchart;
            try
            {
                netchart = new NetChart(true,item.Name);
                netchart.ChartInfo.ChartName = item.Name;
                chartDesigner = new NetChartDesigner {ChartPath = item.FullPath};
                // The data set comes from the item's data source for both new and edited charts.
                DataSet ds = MainService.GetDefaultDataSet(item.DataSource, null);
                if (edit)
                {
                    netchart.Load(chartDesigner.ChartCtrl, item.DataAsStream);
                    chartDesigner.OpeChart(netchart, item.Name, item.DataAsStream, ds);
                }
                else
                {
                    chartDesigner.NewChart(netchart, item.Name, ds);
                }

                // A binding or render failure shows an error but still lets the designer open.
                try
                {
                    netchart.BindData(ds);
                    netchart.Render(false);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }

                // Runs on each save. For an item named Sales.mschart, the preview is stored as
                // Sales.mschart_Preview.png beside the chart under the Charts storage name, and
                // the 250, 280 thumbnail also becomes the item's PreviewImage.
                chartDesigner.SavingChart += (sender, e) =>
                {
                    string previewImgName = item.Name + "_Preview.png";
                    Image previewImage = chartDesigner.GetThumbnail(250, 280);
                    item.PreviewImage = previewImage;
                    var imgStream = new System.IO.MemoryStream();
                    previewImage.Save(imgStream,System.Drawing.Imaging.ImageFormat.Png);
                    ips.SaveFile(ChartingModule.Storage_Name, item.Name, netchart.SaveAsStream(), previewImgName, imgStream);
                };
                chartDesigner.Show(((IApplicationService) MainService).MainForm);
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
            }
        }

        public void DesingFromTemplate(NetChart chart, DataSet ds)
        {
            // Only the first table is visited, because the return after the column loop ends the
            // method. CurrentArea.TableName is therefore set to the first table's name, and an
            // empty data set changes nothing.
            foreach (DataTable dataTable in ds.Tables)
            {
                chart.ChartInfo.CurrentArea.TableName = dataTable.TableName;
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    if (dataColumn.DataType == typeof (int) || dataColumn.DataType == typeof (double) || dataColumn.DataType == typeof (decimal) || dataColumn.DataType == typeof (float) || dataColumn.DataType == typeof (long) || dataColumn.DataType == typeof (short))
                    {
                        break;
                    }
                    if (dataColumn.DataType == typeof (float))
                        return;
                }
                return;
            }
        }


        public DataSet GetData()
        {
            return MainService.GetDefaultDataSet(pitem.DataSource, null);
        }
    }
}
