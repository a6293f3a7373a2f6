/*
 * Defines the module that lists .bat files kept in project storage and runs them. The constructor
 * fixes its names, extension and icons. Init builds two commands: one that picks files from disk
 * and links them into the project, and one that runs a chosen file. The running command is kept in
 * viewcmd. Execute hands each item straight to that command, so Init must run first or viewcmd is
 * still null.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;

using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

using Cymevio.Framework.Data;
using Cymevio.CommandRunner.Commands.BatFile;
using Cymevio.CmdRunner.Start.Controls;
using System.IO;
using ImageLib = Cymevio.Common.ImageLib;

namespace Cymevio.CmdRunner.Module
{
    public class BatFileModule : BaseModule
    {

        public BatFileModule()
        {

            this.Name = Module_Name;
            this.Title = Module_Name;
            this.Tooltip = Module_Name;
            this.TitleShort = Module_Name;
            ModuleName = Module_Name;
            FileExtensions = CommandList_Ext;
            Priority = 500;
            ConnectionRequired = false;
            this.AddToToolBar = true;
            IsFree = true;
            this.BeginGroup = true;
            this.CanAddMore = false;

            this.SmallIcon = ImageLib.Gears16;
            this.ItemIcon = ImageLib.GearSmall16;

            this.LargeIcon = ImageLib.Gear24;




        }

     

        /// <summary>
        /// Dialog filter in WinForms "label|pattern" pairs: bat files first, then all files.
        /// </summary>
        public static string CommandList_Filter = "Bat File (*.bat)|*.bat| All files (*.*)|*.*";
        public static string CommandList_Ext = ".bat";

        public static string Module_Name = "Bat Files";
        public static string Storage_Name = "Bat Files";


        /// <summary>
        /// Keeps only items stored under Storage_Name whose FilePath ends with ".bat". EndsWith
        /// here is case-sensitive, so an item at "C:\RUN.BAT" is left out.
        /// </summary>
        public Cymevio.Database.Objects.DbObjectCollection<Database.Objects.DbObject> GetItems()
        {
            Database.Objects.DbObjectCollection<Database.Objects.DbObject> dboc = new Database.Objects.DbObjectCollection<Database.Objects.DbObject>();


             foreach (ProjectItem pi in ips.GetItems(Storage_Name, ""))
            {
               

                if (pi.FilePath.EndsWith(CommandList_Ext))
                {
                  
                    dboc.Add(pi);
                }

            }


            return dboc;
        }


    
        private ExecuteBatFile viewcmd;

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);


            // NewBatFileCmd gets this module both in its constructor and through ParentModule. Its
            // AddItem writes picked files into this module's Items.
            NewBatFileCmd nba = new NewBatFileCmd(this);

  
            nba.ParentModule = this;

            nba.ModuleName = ModuleName;
            nba.Init(iapp, ifsp, ips);

            commands.Add(nba);


            // Kept in a field because Execute reuses this same instance.
            viewcmd= new ExecuteBatFile();
   

                viewcmd.ParentModule = this;

            viewcmd.ModuleName = ModuleName;
            viewcmd.Init(iapp, ifsp, ips);

            Commands.Add(viewcmd);


        }

        /// <summary>
        /// Runs the item through ExecuteBatFile.OnClick, which starts cmd.exe on the item's
        /// FilePath.
        /// </summary>
        public override void Execute(ProjectItem item)
        {

            viewcmd.OnClick(this, item);
        }



    }
}
