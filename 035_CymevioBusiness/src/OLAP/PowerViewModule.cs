using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Table.Core.Data;

namespace Cymevio.Business.OLAP
{
    /// <summary>
    /// Power views (.pview): a table of the item's data set shown with column styles, value
    /// conditions and footers. Groups the PowerView commands; ExecuteItem gives the view's data.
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
            ItemIcon = ImageLib.TableView16;
            SmallIcon = ImageLib.TableView16;
            LargeIcon = ImageLib.TableView16;
            Priority = 206;
        }

        public override Type GetDataType(string itemName)
        {
            if (itemName.EndsWith(".pview", StringComparison.OrdinalIgnoreCase))
                return typeof(PowerView);

            return null;
        }

        /// <summary>
        /// The view of the definition's source table in the first data set of the item's data
        /// source; an empty list without a definition or source table, null without data sets.
        /// </summary>
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            var pview = pitem.Data as PowerView;
            if (pview == null || string.IsNullOrEmpty(pview.SourceTable))
                return new List<DataSet>();

            List<DataSet> dslist = mainService.GetDataSetList(pitem, pitem.DataSource, paramsDic);
            if (dslist.Count == 0)
                return null;

            return new List<DataSet>() { new Cymevio.Table.Core.PowerViewQuery().GetViewData(pview, dslist[0].Tables[pview.SourceTable]) };
        }

        public override BaseAppCommand ExecuteCommand
        {
            get { return viewcmd; }
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            commands.Add(new NewPowerView(this));
            commands.Add(new EditPowerViewCommand(this));
            viewcmd = new ViewPowerView(this);
            commands.Add(viewcmd);

            base.Init(iapp, ifsp, ips);
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
    }
}
