/*
 * Imports files from disk into the project as resource items. OnClick asks for files through
 * GuiUtil.OpenFile. AddFiles turns each chosen path into a ProjectItem holding the file's bytes,
 * registers it with ips, and then adds it to the parent module's item list through AddItem. Files
 * whose name already exists in the module are reported and skipped.
 */
using System;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Gui;
using Cymevio.Common.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;
using Cymevio.Framework.Data;
using System.IO;

namespace Cymevio.Business.NDataSet
{
    public class NewResourceCommand : BaseAppCommand
    {
        public NewResourceCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "NewResource"; //REQUIRED
            this.Title = "New Resource"; //REQUIRED
            base.TitleShort = "New"; //REQUIRED
            this.Tooltip = "New Resource";
            ParentModule = parentModule;

            SmallIcon = ImageLib.New16;
            SingleCommand = true;
            DataSourceOption = DataSourceOption.Project;
            ModuleName = ModuleHelper.Module_Name;
            FileExtension = "*.*";
            CommandType = AppCommnadType.AddFile;
        }

        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

        /// <summary>
        /// Adds dbo to the parent module's items unless it is a BaseProjectItem of another module
        /// (module names compared ignoring case) or is already in the list.
        /// </summary>
        private void AddItem(DbObject dbo)
        {
            BaseProjectItem item = dbo as BaseProjectItem;
            if (item != null && !(ParentModule.ModuleName.Equals(item.ModuleName, StringComparison.OrdinalIgnoreCase))) return;

            if (!ParentModule.Items.Contains(dbo))
            {
                ParentModule.Items.Add(dbo);
            }

        }


        public override bool OnClick(object sender, object obj)
        {
            base.OnClick(sender);
            AddFiles("");
            return true;
        }

        public void AddFiles(string filter)
        {

            // A null or empty result ends the import with nothing added.
            string[] fn = GuiUtil.OpenFile(null, filter, true);
            if (fn == null || fn.Length == 0)
            {
                return;
            }

            foreach (String s in fn)
            {
                string item_name = System.IO.Path.GetFileName(s);
                bool isExist = false;

                // Duplicates are found by file name only, ignoring case. Choosing
                // "C:\img\Logo.PNG" when the module holds "logo.png" shows an error and skips just
                // that file.
                foreach (DbObject dbo in ParentModule.Items)
                {
                    ProjectItem fi = dbo as ProjectItem;
                    if (fi != null && fi.Name.Equals(item_name, StringComparison.OrdinalIgnoreCase))
                    {
                        this.ims.ShowErrorDialog("File '" + item_name + "' already exists.");
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    try
                    {
                        ProjectItem fif = new Data.Base.ProjectItem();
                        fif.Name = item_name;
                        // The item takes the parent module's name, not this command's ModuleName,
                        // so the module check in AddItem passes.
                        fif.ModuleName = ParentModule.ModuleName; ;
                        // The whole file is read into memory at once.
                        fif.DataAsStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(s));

                        this.ips.AddItem(fif);
                        AddItem(fif);

                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is shown, and the loop goes on with the next path.
                        this.ims.ShowErrorDialog(ex);

                    }
                }
            }


        }
    }
}
