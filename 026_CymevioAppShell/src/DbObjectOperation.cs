/*
 * Defines the context commands that act on database objects in the module. Edit and query-with-SQL
 * open the object's Definition in a SQL editor tab. New opens the object editor dialog. Drop
 * removes the selected objects after confirmation. Execute opens a table's data in a grid or runs
 * a project item. Each command gets its connection and services from its parent module and the
 * fields that the module's Init assigns.
 */
using System;
using System.Collections.Generic;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common;
using ImageLib = Cymevio.Common.ImageLib;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Common.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.App.Shell;

namespace Cymevio.App.Shell
{
    public class DbObjectEdit : BaseAppCommand
    {
        public DbObjectEdit()
        {
            Name = "DbObjectEdit";
            Title = "Edit";
            Tooltip = "Edit Object";
            this.ItemIcon = ImageLib.Edit16;
        }

        /// <summary>
        /// Edit the selected item
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            DbObject o = obj as DbObject;

            // Non-DbObject selections return false so that no tab opens.
            if (o == null)
                return false;

            string caption = o.Name;

            mainService.AddWorkbenchControl<SqlQueryControlWpf>(ParentModule.Connection, null, "SQL", caption, false, null, o.Definition);

            return true;
        }
    }

    public class DbObjectNew : BaseAppCommand
    {
        public DbObjectNew()
        {
            Name = "DbObjectNew";
            Title = "New";
            Tooltip = "New Object";
            this.ItemIcon = ImageLib.New16;

            // New is left out of the context menu and is not saved as a project item.
            AddContextMenu = false;
            StoreInProject = false;
            UseProjectItem = false;
        }

        
        public override bool OnClick(object sender, object obj)
        {
            // The dialog uses the parent module's connection and object type, so no selected item
            // is needed.
            DbObjectEditorDialog.Show(this.ifsp, this.ParentModule.Connection, this.ParentModule.DbObjectType);

            return true;
        }
    }

    public class DbObjectDrop : BaseAppCommand
    {
        public DbObjectDrop()
        {
            Name = "DbObjectDrop";
            Title = "Drop";
            Tooltip = "Drop Object";
            this.ItemIcon = ImageLib.Delete16;
        }

        /// <summary>
        /// Drop the selected items.
        /// </summary>
        /// <param name="items">List of selected items</param>
        public override bool OnClick(object sender, System.Collections.Generic.List<object> items)
        {
            // The user is asked even when the list is empty, and the method returns true whatever
            // the answer.
            NMessageBoxResult result = ims.ShowQuestionDialog("Drop selected items?");

            if (result == NMessageBoxResult.Yes)
            {
                foreach (object obj in items)
                {
                    // A direct cast, so a selection that is not a DbObject throws and stops the
                    // remaining drops.
                    DbObject item = (DbObject)obj;

                    item.Drop();
                }
            }

            return true;
        }
    }

    public class DbObjectExecute : BaseAppCommand
    {
        public DbObjectExecute()
        {
            Name = "DbObjectQuery";
            Title = "Query";
            Tooltip = "Query(Execute) Object";
            this.ItemIcon = ImageLib.ExecuteNew16;
        }

        /// <summary>
        /// Execute the selected items
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            DbObject dbo = obj as DbObject;
            ProjectItem projectitem = obj as ProjectItem;

            if (dbo != null && dbo.DbObjectType == DbObjectType.Table)
            {
                // int.MaxValue is passed to SelectData, and the resulting document is shown in a
                // TableDataView tab named after the table.
                DataDocument dd = (dbo as DbTable).SelectData(int.MaxValue);
                // Open in a new Tab
                mainService.AddWorkbenchControl<TableDataView>(this.Connection, SmallIcon, dbo.Name, dbo.Name, false, null, dd);
            }
            else if (projectitem != null)
            {
                // Non-table objects that are project items are run through the main service;
                // anything else is ignored and still returns true.
                mainService.ExecuteItem(projectitem, this.ParentModule, null);
            }

            return true;
        }
    }

    public class DbObjectQueryWithSQL : BaseAppCommand
    {
        public DbObjectQueryWithSQL()
        {
            Name = "DbObjectQueryWithSQL";
            Title = "Query with SQL Editor";
            Tooltip = "Query with SQL";

            ItemIcon = Cymevio.Common.ImageLib.ExecuteNew16;
        }

        /// <summary>
        /// Execute the selected items
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            DbObject o = obj as DbObject;

            if (o == null)
                return false;

            // Unlike Edit, this opens a tab with the fixed caption "SP Query" and passes true for
            // the flag that Edit sets to false.
            mainService.AddWorkbenchControl<SqlQueryControlWpf>(ParentModule.Connection, SmallIcon, "SP Query", "SP Query", true, null, o.Definition);


            return true;
        }
    }
}
