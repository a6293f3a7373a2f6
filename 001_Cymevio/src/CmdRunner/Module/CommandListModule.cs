/*
 * Defines the module for command list files (.cmdlist) kept in project storage. The constructor
 * sets the internal name "proclists", while the shown titles come from Module_Name. Init builds
 * three commands in this order: new, edit and execute. The edit command becomes ExecuteCommand.
 * Execute(ProjectItem) goes to the execute command held in viewcmd, so those two paths reach
 * different commands.
 */
using Cymevio.Business.Framework;

using Cymevio.Common;


using System;
using System.Collections.Generic;



using Cymevio.CmdRunner.Controls;
using Cymevio.Business.Data.Base;
using Cymevio.Framework.Data;
using Cymevio.Common.Framework.Services;

namespace Cymevio.CmdRunner.Module
{
    public class CommandListModule : BaseModule
    {

        public CommandListModule()
        {

            this.Name = "proclists";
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
        /// These statics are read by other classes too. CommandRunnerModule and the edit, new, run
        /// and view commands take CommandList_Ext or Storage_Name from here, so changing a value
        /// changes all of them.
        /// </summary>
        public static string CommandList_Filter = "Command List (*.cmdlist)|*.cmdlist| All files (*.*)|*.*";
        public static string CommandList_Ext = ".cmdlist";

        public static string Module_Name = "Command Lists";
        public static string Storage_Name = "Command Lists";


        /// <summary>
        /// Keeps items from Storage_Name whose FilePath ends with ".cmdlist". The match is
        /// case-sensitive, so "a.CMDLIST" is left out.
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



        private Executeproclist viewcmd;

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            


            // Unlike the bat module's new command, Newproclist takes no constructor argument.
            // ParentModule is set through the property before Init runs.
            Newproclist nba = new Newproclist();

  
            nba.ParentModule = this;

            nba.ModuleName = ModuleName;
            nba.Init(iapp, ifsp, ips);

            commands.Add(nba);


            // Held in a local and assigned to ExecuteCommand at the end, which makes editing the
            // module's default command.
            Editproclist nbb = new Editproclist();

            nbb.ParentModule = this;

            nbb.ModuleName = ModuleName;
            nbb.Init(iapp, ifsp, ips);

            commands.Add(nbb);


            // Stored in viewcmd so Execute can reuse the same instance.
            viewcmd = new Executeproclist();

                viewcmd.ParentModule = this;

            viewcmd.ModuleName = ModuleName;
            viewcmd.Init(iapp, ifsp, ips);

            Commands.Add(viewcmd);
            ExecuteCommand = nbb;


        }

        /// <summary>
        /// Runs the item through Executeproclist.OnClick, not through the edit command set as
        /// ExecuteCommand.
        /// </summary>
        public override void Execute(ProjectItem item)
        {

            viewcmd.OnClick(this, item);
        }



    }
}
