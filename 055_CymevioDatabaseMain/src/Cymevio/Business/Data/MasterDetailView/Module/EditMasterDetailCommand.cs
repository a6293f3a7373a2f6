/*
 * Opens an existing master-detail project item for editing in a script editor control and sets
 * that editor up to save .mdview files. The editor type follows the item's provider: a
 * NoSqlProvider gets the JSON query control, any other provider gets the SQL query control.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Editor;
using System;

namespace Cymevio.Business.Data.MasterDetailView.Module
{
    using Cymevio.Common.Data;
    using Cymevio.Database.Main;

	public class EditMasterDetailCommand : BaseAppCommand
    {
        public EditMasterDetailCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "EditMasterDetailCommand";
            Title = "Edit";
            TitleShort = "Edit";
            Tooltip = "Edit Master-Detail View";
            DataType = typeof(FileInfoData);
            SmallIcon = Resources.Edit16;
            SingleCommand = true;
        }

        public override bool OnClick(object sender)
        {
            // Without an item there is nothing to open, so this overload only runs the base
            // behaviour and reports the click as handled.
            base.OnClick(sender);
            return true;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pi = (ProjectItem)obj;
            // A null obj passes the cast and returns false before any control is opened; an object
            // that is not a ProjectItem throws InvalidCastException on the cast above.
            if (pi == null) return false;
            BaseNetScriptWorkControlWpf c; 
            
            if (pi.DbProvider is NoSqlProvider)
                c = mainService.AddWorkbenchControl<JsonQueryControlWpf>(pi);
            else
                c = mainService.AddWorkbenchControl<SqlQueryControlWpf>(pi);

            if (pi.Name.EndsWith(".mdview", StringComparison.OrdinalIgnoreCase))
            {
                c.ModuleName = "MasterDetailView";
                c.FileFilter = "Master-Detail View (*.mdview)|*.mdview| All files (*.*)|*.*";
                c.FileExtension = ".mdview";
            }
            else
            {
                c.ModuleName = "MasterDetailView";
                c.FileFilter = "Master-Detail View (*.mdview)|*.mdview| All files (*.*)|*.*";
                c.FileExtension = ".mdview";
            }

            return true;
        }
    }
}
