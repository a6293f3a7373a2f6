/*
 * A command that runs a project item's file through the Windows command shell and registers the
 * run so it can be listed. OnClick wraps the file in a one-step ProcessDefinitionContainer, starts
 * a ProcessExecuter on it, and adds that executer to the shared ProcessExecuterContainer.Instance
 * list. CanExecute accepts an item only when its Name ends with CommandList_Ext, ignoring case.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;

using Cymevio.Common;
using System;
using System.Windows.Forms;

using Cymevio.Database.Objects;
using Cymevio.CmdRunner.Core.Logic;
using Cymevio.CmdRunner.Core.Model;


namespace Cymevio.CmdRunner.Module
{
    public class ExecuteBatFile : BaseAppCommand
    {
        public override void Init(Cymevio.Common.Framework.Services.IApplicationService iapp, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifs, IProjectService ips)
        {

            this.Name = "Execute";
            Title = "Execute";
            TitleShort = "Execute";
            Tooltip = "Execute";
            CommandType = AppCommnadType.OpenFileOutofApp;
            FileExtension = CommandListModule.CommandList_Ext;
            ModuleName = CommandListModule.Storage_Name;
            this.SmallIcon = ImageLib.Execute16;

            this.LargeIcon = SmallIcon;

        }

        public override bool CanExecute(object obj)
        {

            // The cast throws if obj is not a ProjectItem.
            ProjectItem pitem = (ProjectItem)obj;

            // The match is on Name, not FilePath, and ignores case.
            if (pitem.Name.EndsWith(CommandListModule.CommandList_Ext, System.StringComparison.OrdinalIgnoreCase)
                || pitem.Name.EndsWith(CommandListModule.CommandList_Ext, System.StringComparison.OrdinalIgnoreCase)
                )
            {
                return true;
            }
            return false;
        }
        public override bool OnClick(object sender, object obj)
        {
          
            ProjectItem pitem = (ProjectItem)obj;

           
                ProcessDefinition pd = new ProcessDefinition();
                pd.Process = "cmd.exe";
                // cmd /c strips the outer pair of quotes and keeps the inner pair, so spaces in
                // the path survive. For C:\My Files\run.bat the arguments are /c ""C:\My
                // Files\run.bat"".
                pd.Arguments = "/c \"\"" + pitem.FilePath + "\"\"";
                 
                ProcessDefinitionContainer pdc = new ProcessDefinitionContainer();
                pdc.Items.Add(pd);
                var watch=new ProcessExecuter();
                // DateTime.ToString() uses the current culture, so the title format follows the
                // locale. Two runs of the same file within one second get the same title.
                watch.Title = pitem.Name + "_" + DateTime.Now.ToString() + "_";
                watch.DoStart(pdc);
                // Added after DoStart returns; the shared list is what other views read to show
                // runs.
                ProcessExecuterContainer.Instance.Items.Add(watch);
            return true;
        }





    }
}
