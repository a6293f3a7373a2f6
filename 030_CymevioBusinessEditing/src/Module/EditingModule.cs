/*
 * Exported through MEF as a module, it builds three commands in Init: New, Edit and View. View
 * also serves as the double-click command and as Execute. Each command's OnClick loads the item's
 * table through LoadTable, builds or deserialises an NEntityEditor, and opens a viewer or designer
 * work control with the table, its DbTable and the form.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Editing.Controls;
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Resources = Cymevio.Business.Editing.Logic.Properties.Resources;

namespace Cymevio.Business.Editing.Module
{
    /// <summary>
    /// Data-entry forms. A form edits the table its item is named after ("Orders.editor" edits Orders)
    /// in the item's data source; New and Edit open the form designer, View (the default) runs the form.
    /// </summary>
    [Export(typeof(IModule))]
    public class EditingModule : BaseModule
    {
        public const string Module_Name = "Editors";
        public const string File_Extension = ".editor";

        /// <summary>
        /// Execute uses this field. BaseModule.Clone repoints it at the copied command, so a clone
        /// runs its own View.
        /// </summary>
        private EditorCommand viewcmd;

        public EditingModule()
        {
            ModuleName = Module_Name;
            Name = Module_Name;
            Title = "Data Editors";
            TitleShort = "Editors";
            Tooltip = "Data-entry forms";
            FileExtensions = File_Extension;
            Filter = "Data Editor (*.editor)|*.editor";
            Priority = 120;
            ItemIcon = Resources.Edit16;
            SmallIcon = Resources.Edit16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            // BaseModule.Init only initialises commands already in the list, and none of these is
            // in it yet, so each command below calls Init itself.
            base.Init(iapp, ifsp, ips);

            var newcmd = new EditorCommand(this, AppCommnadType.New, "New", "New Editor", ImageLib.New16);
            newcmd.Init(iapp, ifsp, ips);
            Commands.Add(newcmd);

            var editcmd = new EditorCommand(this, AppCommnadType.Edit, "Edit", "Edit Editor", ImageLib.Edit16);
            editcmd.Init(iapp, ifsp, ips);
            Commands.Add(editcmd);

            viewcmd = new EditorCommand(this, AppCommnadType.View, "View", "View Editor", ImageLib.Viewmag16);
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);
            // Double-clicking an item runs View.
            ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            // Runs View directly, not through GetExecuteCommand, and ignores its result.
            viewcmd.OnClick(this, item);
        }

        /// <summary>
        /// The table of a form item and its rows, from the item's data source.
        /// </summary>
        private static DataTable LoadTable(ProjectItem item, out DbTable dbo)
        {
            DatabaseProvider provider = item.DbProvider;
            // Only the last extension is removed, so "Sales.q1.editor" gives the table "Sales.q1".
            dbo = new DbTable(Path.GetFileNameWithoutExtension(item.Name), provider);
            DataTable dt = provider.ExecuteQuery(dbo.Name, provider.GetSelectCmd(dbo.Schema, dbo.Name, null));
            dt.TableName = dbo.Name;
            return dt;
        }

        /// <summary>
        /// New starts an empty form (its views are generated from the table), Edit and View load
        /// the saved one.
        /// </summary>
        private class EditorCommand : BaseAppCommand
        {
            public EditorCommand(BaseModule parentModule, AppCommnadType type, string name, string title, System.Drawing.Image icon)
                : base(parentModule)
            {
                Name = name;
                Title = title;
                TitleShort = name;
                Tooltip = title;
                ModuleName = Module_Name;
                CommandType = type;
                SmallIcon = icon;
                // Only New gets the extension and DataSourceOption.Required. Edit and View keep an
                // empty FileExtension, so the base CanExecute accepts any project item for them.
                if (type == AppCommnadType.New)
                {
                    FileExtension = File_Extension;
                    DataSourceOption = DataSourceOption.Required;
                }
            }

            public override bool OnClick(object sender, object obj)
            {
                ProjectItem item = obj as ProjectItem;
                // A non-item returns false, so under the base contract the caller falls back to
                // the selection overload.
                if (item == null)
                    return false;
                try
                {
                    DbTable dbo;
                    DataTable dt = LoadTable(item, out dbo);
                    // New always starts an empty form named after the table, and so do Edit and
                    // View on an item with no saved data. The test against New also matches every
                    // other value aliased to APP_CMD_MODEL, such as NewItem.
                    NEntityEditor deform = CommandType == AppCommnadType.New || item.DataAsStream == null
                        ? new NEntityEditor { Name = dbo.Name }
                        : NEntityEditor.Load<NEntityEditor>(item.DataAsStream);

                    // View opens the viewer. New and Edit open the designer, which is the only one
                    // that receives the item itself.
                    if (CommandType == AppCommnadType.View)
                        MainService.AddWorkbenchControl<DataEditorViewerWpf>(item).Init(MainService, ims, ips, item.DbProvider, dbo, dt, deform);
                    else
                        MainService.AddWorkbenchControl<DataEditorDesignerWpf>(item).Init(MainService, ips, item, item.DbProvider, dbo, dt, deform);
                }
                catch (Exception ex)
                {
                    // Any failure, including a missing data source or a failing query in
                    // LoadTable, is shown here, and the click still counts as handled.
                    ims.ShowErrorDialog(ex);
                }
                return true;
            }
        }
    }
}
