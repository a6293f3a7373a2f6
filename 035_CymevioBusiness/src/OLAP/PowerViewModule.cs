using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Table.Properties;
using Cymevio.Common.Framework.Services;
using Cymevio.Table.Core.Data;

namespace Cymevio.Business.OLAP
{
    /// <summary>
    /// The project's power views (.pview): pivot views designed over a data set. The dashboard's
    /// power view widgets read their data through ExecuteItem.
    /// </summary>
    [Export(typeof(IModule))]
    public class PowerViewModule : BaseModule
    {
        private ViewPowerView viewcmd;

        public PowerViewModule()
        {
            IsFree = true;
            RibbonBarName = "Visualization";
            ModuleName = "PowerViews";
            Name = "Power Views";
            Title = "Power Views";
            TitleShort = "Power Views";
            Tooltip = "Power Views";
            Filter = "Power View (*.pview)|*.pview| All files (*.*)|*.*";
            FileExtensions = "*.pview";
            ItemIcon = Resources.pivottable16;
            SmallIcon = Resources.pivottable16;
            LargeIcon = Resources.pivottable32;
            Priority = 206;
        }

        public override Type GetDataType(string itemName)
        {
            return itemName.EndsWith(".pview", StringComparison.OrdinalIgnoreCase) ? typeof(PowerView) : null;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            commands.Add(new NewPowerView(this));
            commands.Add(new EditPowerViewCommand(this));
            viewcmd = new ViewPowerView(this);
            commands.Add(viewcmd);
            ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

        /// <summary>
        /// The data a power view shows: the data sets of its data source.
        /// </summary>
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            return DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);
        }
    }
}
