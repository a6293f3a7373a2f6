/*
 * Defines the command that opens the PowerView designer for a project item and saves its PowerView
 * as XML when the designer raises its save event. It follows the same steps as the cross table New
 * command, but it uses the Pop data source option instead of Query. The Edit PowerView command
 * inherits this behaviour.
 */
using Cymevio.Base;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Serialization;
using Cymevio.Framework.Data;
using Cymevio.Table.Core;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.Designer;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class NewPowerView : BaseAppCommand
    {

        public NewPowerView(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "New";
            this.TitleShort = "New";
            this.Title = this.TitleShort;
            base.Tooltip = "New PowerView";
            this.ModuleName = "PowerViews";
            base.FileExtension = ".pview";
            this.DataType = typeof(PowerView);
            base.CommandType = AppCommnadType.New;
            this.ItemIcon = ImageLib.New16;
            this.ItemIcon = ImageLib.New16;
            base.DataSourceOption = DataSourceOption.Pop;
        }



        public override void OnClick(object sender, object item)
        {
            var pitem = item as ProjectItem;

            PowerView powerView = (PowerView)pitem.Data;


            var cds = this.mainService.GetDefaultDataSet(pitem.DataSource, null);

            var powerviewDesigner = this.mainService.AddWorkbenchControl<PowerViewDesigner>(pitem);
            powerviewDesigner.BindData(powerView, cds);

            // The save handler serializes the PowerView instance given to BindData and stores it
            // under the PowerViews module name and the item's name.
            powerviewDesigner.SavingPowerView += (obj, e) =>
            {
                var s = SerializationUtility.SerializeXml<PowerView>(powerView);
                this.ips.SaveFile(this.ModuleName, pitem.Name, s);
            };

        }
    }
}
