/*
 * Generic commands shared by database object modules. One opens the object editor dialog for the
 * command's object type, one drops the selected objects after a confirmation, and one opens an
 * object's definition in a query editor. Each relies on inherited state such as Connection,
 * ParentModule and DbObjectType, which the owning module sets when it builds the command.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Objects;
using Cymevio.Business.Framework;
using Cymevio.Database.Logic.Win.Dialogs;

namespace Cymevio.Database.Main.Commands
{
    public class DbItemNew : BaseAppCommand
    {
        public DbItemNew(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            Name = "DbTableNewFromTemplate";
            Title = "Use Template";
            TitleShort = "Use Template";
            Tooltip = "Use Template";
            ItemIcon = Cymevio.Common.ImageLib.NewFromTemplate16;
            this.StoreInProject = false;
            this.UseProjectItem = false;
        }

        public override bool OnClick(object sender)
        {
            // Casting null to List<object> binds this call to the List<object> overload rather
            // than to this class's object overload.
            return OnClick(sender, null as List<object>);
        }

        public override bool OnClick(object sender, object obj)
        {
            // Opens the editor for the configured DbObjectType; the obj argument is ignored.
            DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType);
            return true;
        }
    }

    public class DbItemDrop : BaseAppCommand
    {
        public DbItemDrop(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            Name = "DbItemDrop";
            Title = "Drop";
            Tooltip = "Drop Item";
            ItemIcon = Cymevio.Common.ImageLib.Delete16;
        }

        public override bool OnClick(object sender, List<object> items)
        {
            try
            {
                if (ims.ShowQuestionDialog(Resources.DeleteItems) == Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                {

                    // Each item is dropped in the database first and only then removed from the
                    // module's list. If one Drop throws, the loop stops, earlier drops stay done,
                    // and the error is shown.
                    foreach (DbObject item in items)
                    {
                        item.Drop();
                        if (ParentModule != null)
                        {
                            ParentModule.Items.RemoveItem(item);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            // Returns true even when the user declines or an error occurs.
            return true;
        }
    }

    public class DbItemEdit : BaseAppCommand
    {
        public DbItemEdit(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            Name = "DbItemEdit";
            Title = "Edit";
            Tooltip = "Edit Item";
            ItemIcon = Cymevio.Common.ImageLib.Edit16;
        }

        public override bool OnClick(object sender, object obj)
        {

            DbObject t = obj as DbObject;

            if (t == null)
            {
                // Anything that is not a DbObject is refused with false.
                return false;
            }

            // NoSQL connections get the JSON query editor labelled JQL. Every other case,
            // including a missing connection or provider, gets the SQL editor, and both are
            // preloaded with the object's Definition.
            if ((Connection != null) && (Connection.DbProvider != null) && (Connection.DbProvider is Cymevio.Database.Provider.NoSqlProvider))
            {
                MainService.AddWorkbenchControl<Cymevio.Scripting.Engine.Editor.JsonQueryControlWpf>(Connection, null, "JQL", t.Name, false, null, t.Definition);

            }
            else
            {
                MainService.AddWorkbenchControl<Cymevio.Scripting.Engine.Editor.SqlQueryControlWpf>(Connection, null, "SQL", t.Name, false, null, t.Definition);

            }
            return true;
        }
    }
}
