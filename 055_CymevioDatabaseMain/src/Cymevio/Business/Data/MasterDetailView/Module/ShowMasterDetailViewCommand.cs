/*
 * Defines the master-detail View command, which declares string data and the MasterDetailView
 * control as its control type; it overrides no click handler, so what happens on use is left to
 * BaseAppCommand.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using static Cymevio.Common.ImageLib;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Data.MasterDetailView.Module
{
    public class ShowMasterDetailViewCommand : BaseAppCommand
    {
        public ShowMasterDetailViewCommand(BaseModule parentModule) : base(parentModule)
        {
            Name = "EditMasterDetailCommand";
            Title = "View";
            TitleShort = "View";
            Tooltip = "View";
            DataType = typeof(string);
            ControlType = typeof(Cymevio.Database.Shared.Win.DataView.MasterDetailView);
            SmallIcon = SqlScriptOpen16;
            SingleCommand = true;
        }
    }
    }
