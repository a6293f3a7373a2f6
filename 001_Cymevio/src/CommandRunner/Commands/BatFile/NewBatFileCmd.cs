/*
 * A command that lets the user pick files from disk and link each one as a project item of the
 * owning module. OnClick opens the file dialog with an empty filter. Each chosen file is checked
 * against the module's items by file name, ignoring case; a match shows an error and the file is
 * skipped. New items point at the full path, are stored through the project service, and are then
 * added to the module's Items via AddItem.
 */
using System;
using System.IO;

using Cymevio.Business.Framework;
using Cymevio.CmdRunner.Module;
using Cymevio.Common;
using Cymevio.Common.Gui;
using Cymevio.Common.Framework.Services;



using Cymevio.Framework.Data;


namespace Cymevio.CommandRunner.Commands.BatFile
{
    public class NewBatFileCmd : BaseAppCommand
    {
        public NewBatFileCmd (BaseModule parentModule) : base(parentModule)
        {
            this.Name = "NewBatFile";
            Title = "New BatFile";
            TitleShort = "New";
            Tooltip = "New BatFile";

         
            ParentModule = parentModule;

            this.SmallIcon = ImageLib.Add16;


            SingleCommand = true;
            DataSourceOption = DataSourceOption.DbObjectDataSource;
            ModuleName = BatFileModule.Module_Name;
            FileExtension = ".bat";
            CommandType = AppCommnadType.ConvertToFile;
        }


       

        /// <summary>
        /// Skips a project item whose ModuleName differs from this command's, ignoring case.
        /// Objects that are not a BaseProjectItem skip that check. Contains keeps the same object
        /// from being listed twice.
        /// </summary>
        private void AddItem(Cymevio.Database.Objects.DbObject dbo)
        {
          
            var pitem = dbo as Cymevio.Framework.Data.BaseProjectItem;

            if (pitem != null)
            {
                if (!ModuleName.Equals(pitem.ModuleName, System.StringComparison.OrdinalIgnoreCase))
                    return;
            }

            if(!ParentModule.Items.Contains(dbo))
                ParentModule.Items.Add(dbo);
        }




        public override bool OnClick(object sender, object obj)
        {

            // The base is called with the sender only.
            base.OnClick(sender);                                    



            AddFiles("");

          
            return true;

        }

        public void AddFiles(string filter)
        {

            // A null or empty result adds nothing.
            string[] files = GuiUtil.OpenFile(null, filter, true);

            if (files != null && files.Length > 0)
            {

                foreach (string file in files)
                {
                    string filename = System.IO.Path.GetFileName(file);
                    //Check for duplicates

                    bool foundIt = false;
                    foreach (Database.Objects.DbObject pi_ in ParentModule.Items)
                    {
                        // Entries that are not a ProjectItem are left out of the check.
                        var pi = pi_ as Business.Data.Base.ProjectItem;

                        if (pi != null)
                            if (pi.Name.Equals(filename, System.StringComparison.OrdinalIgnoreCase))
                            {
                                ims.ShowErrorDialog("File '" + filename + "' already exists.");
                                foundIt = true;
                                // Stops at the first match, so the error shows once for that file
                                // and the outer loop moves on.
                                break;
                            }
                    }


                    if (!foundIt)
                        //Add a project item
                        try
                        {
                            //Create an item;

                            var pi = new Business.Data.Base.ProjectItem();
                            // Name holds only the file name, while FullPath and FilePath keep the
                            // chosen path. FilePath is what BatFileModule.GetItems filters on and
                            // what ExecuteBatFile runs.
                            pi.Name = filename;
                            pi.ModuleName = ModuleName;
                            pi.DirectoryPath = "";
                            pi.FileLink = true;
                            pi.FullPath = file;
                            pi.FilePath = file;

                            // The item is stored through the project service before it joins the
                            // module list. If this call throws, the catch shows the error and that
                            // file never reaches the module's Items.
                            ips.AddItem(pi);
                            AddItem(pi);


                        }
                        catch (Exception ex)
                        {
                            // Errors are handled per file, and the loop goes on with the remaining
                            // files.
                            ims.ShowErrorDialog(ex);
                        }


                    
                }

                
                
            }
        }
    }
}
