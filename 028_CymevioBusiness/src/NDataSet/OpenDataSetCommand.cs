/*
 * Opens a stored data set or data set list item in a script editor. The item's provider picks the
 * editor type: JSON for MongoDB, SQL otherwise. The extension of the item's name then decides
 * whether the editor saves as a .dsetlist list or as a .dset data set.
 */
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Base;
using Cymevio.Database.Objects;
using Cymevio.Common;
using Cymevio.Common.Gui;
using Cymevio.Common.Data;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Database.Provider;

namespace Cymevio.Business.NDataSet
{
    public class OpenDataSetCommand : BaseAppCommand
    {
        public OpenDataSetCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Open"; //REQUIRED 
            this.Title = "Open DataSet"; //REQUIRED
            base.TitleShort = "Open"; //REQUIRED
            this.Tooltip = "Open DataSet";
            this.DataType = typeof(FileInfoData);
            SmallIcon = ImageLib.SqlScriptOpen16;
            SingleCommand = true;
        }

        public override bool OnClick(object sender)
        {
            base.OnClick(sender);
            return true;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pi = (ProjectItem)obj;
            // A null obj returns false; an object of another type throws from the cast.
            if (pi == null) return false;

            BaseNetScriptWorkControlWpf scriptWorkControl; 

            // Uses the same provider test as NewDataSetCommand, so a data set created for MongoDB
            // opens again in the JSON editor.
            if (pi.DbProvider != null && pi.DbProvider.ProviderType == ProviderType.MongoDB)
            {
                scriptWorkControl = this.MainService.AddWorkbenchControl<JsonQueryControlWpf>(pi);

            }
            else
            {
                scriptWorkControl = this.MainService.AddWorkbenchControl<SqlQueryControlWpf>(pi);
            }
            
            // Any name not ending in .dsetlist (ignoring case) is treated as a data set.
            // "Orders.DSETLIST" takes the list branch; "Orders.dset" or "Orders.txt" takes the
            // second.
            if (pi.Name.EndsWith(".dsetlist",StringComparison.OrdinalIgnoreCase))
            {
                scriptWorkControl.ModuleName = ModuleHelper.Module_Name;
                scriptWorkControl.FileFilter = "DataSet List (*.dsetlist)|*.dsetlist| All files (*.*)|*.*";
                scriptWorkControl.FileExtension = ".dsetlist";
            }
            else
            {
                scriptWorkControl.ModuleName = ModuleHelper.Module_Name;
                scriptWorkControl.FileFilter = "DataSet (*.dset)|*.dset| All files (*.*)|*.*";
                scriptWorkControl.FileExtension = ".dset";
            }

            return true;
        }

    }
}
