/*
 * Shows a stored .mschart project item in a chart viewer, using a new NetChartManager on each
 * click.
 */
using Cymevio.Business.Logic.Chart;
using System;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Charting.Controls
{
    public class ViewChartCommand:BaseAppCommand
    {
        public ViewChartCommand()
        {
            Name = "ViewChart";
            Title = "View";
            TitleShort = "View";
            Tooltip = "View Chart";
            ItemIcon = Resources.viewdata16;
            ModuleName = "Charts";
            this.CommandType = AppCommnadType.NotSpecified;
        }

        public override bool OnClick(object sender, object obj)
        {
            // Unlike Edit, a null selection throws here instead of showing a dialog, and the
            // exception leaves OnClick.
            if (obj == null)
                throw new System.ArgumentException("Please select an item to view");

            var pItem = (ProjectItem) obj;

            // Other items are skipped, and the click still returns true.
            if (pItem.Name.EndsWith(".mschart"))
            {
                var nChartManager=new NetChartManager(MainService, ips, ims);
                nChartManager.ViewChart(pItem.DbProvider,pItem);
            }

            return true;
        }
    }
}
