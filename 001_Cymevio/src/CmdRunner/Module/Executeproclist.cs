/*
 * Defines the project-item command that runs a command list. Init sets its labels, icon, file
 * extension, storage module and data type. CanExecute accepts only items whose names end with the
 * command-list extension. OnClick starts a ProcessExecuter on the item's
 * ProcessDefinitionContainer and adds it to the shared ProcessExecuterContainer.
 */
namespace Cymevio.CmdRunner.Module
{
    using Cymevio.Business.Data.Base;
    using Cymevio.Business.Framework;
    using Cymevio.CmdRunner.Core.Logic;
    using Cymevio.CmdRunner.Core.Model;
    using Cymevio.Common;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Framework.Data;
    using System;
    /// <summary>
    /// Command execute process list
    /// </summary>
    public class Executeproclist : BaseAppCommand
    {
        /// <summary>
        /// Init the object
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            Name = "Execute";
            Title = "Execute";
            TitleShort = "Execute";
            Tooltip = "Execute";
            CommandType = AppCommnadType.ProjectItem;

            this.FileExtension = CommandListModule.CommandList_Ext;
            ModuleName = CommandListModule.Storage_Name;
            DataType = typeof(ProcessDefinitionContainer);

            this.SmallIcon = ImageLib.Execute16;
            this.LargeIcon = this.SmallIcon;
        }

        /// <summary>
        /// Can be run or not
        /// </summary>
        public override bool CanExecute(object obj)
        {
            // The direct cast throws InvalidCastException if obj is not a ProjectItem.
            ProjectItem item = (ProjectItem)obj;
            // The case-insensitive comparison lets upper- or mixed-case extensions match too.
            if (item.Name.EndsWith(CommandListModule.CommandList_Ext, StringComparison.OrdinalIgnoreCase) || item.Name.EndsWith(CommandListModule.CommandList_Ext, StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Click the command.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem item = (ProjectItem)obj;
            // The 'as' cast leaves pdlc null when Data is not a ProcessDefinitionContainer.
            ProcessDefinitionContainer pdlc = ((BaseProjectItem)item).Data as ProcessDefinitionContainer;
            ProcessExecuter pe = new ProcessExecuter();
            // The title is the item name and current local time, each followed by an underscore.
            pe.Title = item.Name + "_" + DateTime.Now.ToString() + "_";
            pe.DoStart(pdlc);
            // The executer is registered only after DoStart is called.
            ProcessExecuterContainer.Instance.Items.Add(pe);
            return true;
        }

    }

}
