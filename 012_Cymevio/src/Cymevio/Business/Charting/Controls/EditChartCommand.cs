/*
 * Opens an existing .mschart project item in the chart designer, using a NetChartManager built
 * once in Init and reused for each click.
 */
using Cymevio.Business.Logic.Chart;
using System;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.ChartEx.Controls;
using Cymevio.ChartEx.Core;

namespace Cymevio.Business.Charting.Controls
{
    public class EditChartCommand : BaseAppCommand
    {
        private NetChartManager chartManager;

        public EditChartCommand()
        {
            Name = "EditChart";
            Title = "Edit";
            TitleShort = "Edit";
            Tooltip = "Edit Chart";
            ItemIcon = Resources.edit16;
            ModuleName = "Charts";
        }

        public override void Init(Cymevio.Common.Framework.Services.IApplicationService iapp, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            chartManager = new NetChartManager(MainService, ips, ims);
        }

        public override bool OnClick(object sender, object obj)
        {
            // A null item casts without error and then fails at pItem.Name inside the try, so it
            // ends in an error dialog; an object that is not a ProjectItem throws here, outside
            // the try.
            var pItem = (ProjectItem) obj;

            try
            {
                // Items with any other name are ignored, and true is still returned.
                if (pItem.Name.EndsWith(".mschart"))
                {
                    chartManager.DesignChart(pItem.DbProvider, pItem, true);
                }
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
            }

            return true;
        }
    }
}
