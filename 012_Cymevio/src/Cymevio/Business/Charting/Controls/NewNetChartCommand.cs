/*
 * Creates a new chart for the selected project item by opening the chart designer with edit set to
 * false, so DesignChart calls the designer's NewChart instead of loading the item's stored stream.
 */
using System.Windows.Forms;
using Cymevio.Business.Logic.Chart;
using System;
using Cymevio.Business.Data.Base;
using Cymevio.Common;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Charting.Controls
{
    public class NewNetChartCommand:BaseAppCommand
    {
        string chartExt = ".mschart";

        public NewNetChartCommand()
        {
            this.Title = "New";
            this.TitleShort = "New";
            this.Tooltip = "New Chart";
            this.ModuleName = "Charts";
            this.CommandType = AppCommnadType.GeneralWithExecuteFile;
            this.ItemIcon = ImageLib.New16;
            base.FileExtension = chartExt;
            this.DataSourceOption = DataSourceOption.RequireSourceWithColumns;
        }
            
        public override bool OnClick(object sender, object obj)
        {
            var mainService = ifsp.GetService<IMainService>();

            var pitem = (ProjectItem) obj;
            
            try
            {
                // A fresh manager is made on each click, using the main service looked up from the
                // provider at click time. Any failure, including a null item, ends in an error
                // dialog.
                var chartManager = new NetChartManager(mainService, ips, ims);
                chartManager.DesignChart(pitem.DbProvider, pitem, false);
            }
            catch(Exception e)
            {
                ims.ShowErrorDialog(e);
            }

            return true;
        }
    }
}
