/*
 * Registers a statistics module as an MEF-exported IModule and sets its titles, icons, priority
 * and a file filter for .sta files. One ViewStatistics instance is both the module's
 * ExecuteCommand and the last entry in its command list, so opening an item and clicking View run
 * the same command.
 */
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using Cymevio.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework.Data;

namespace Cymevio.Business.Statistics
{
    [Export(typeof(IModule))]
    [ModuleAttribute("Statistics", "Statistics")]
    public class StatisticsModule : BaseModule
    {
        /// <summary>
        /// Created with the field, so it already exists when the constructor, Init and Execute use
        /// it.
        /// </summary>
        private readonly ViewStatistics viewcmd = new ViewStatistics();


        public StatisticsModule()
        {
            this.IsFree = true;
            this.ModuleName = "Statistics";
            this.Name = "Statistics";
            this.Title = "Statistics";
            this.TitleShort = "Statistics";
            this.Tooltip = "Statistics";
            this.Filter = "Statistics(*.sta)|*.sta| All files (*.*)|*.*";
            this.Priority = 202;
            ItemIcon = Cymevio.Business.Table.Properties.Resources.Statistics16;
            SmallIcon = Cymevio.Business.Table.Properties.Resources.Statistics16;
            LargeIcon = Cymevio.Business.Table.Properties.Resources.Statistics24;
            this.ExecuteCommand = viewcmd;
        }

        public override void Init(Cymevio.Framework.Services.IApplicationService iapp,
                             IFrameworkServiceProvider ifsp,
                             IProjectService ips)
        {
            base.Init(iapp,ifsp,ips);

            // Commands are added in the order New, Edit, View; only the view command is kept in a
            // field.
            NewStatistics newCmd = new NewStatistics();
            Commands.Add(newCmd);
            EditStatistics editcmd = new EditStatistics();
            Commands.Add(editcmd);
            // view 
            Commands.Add(viewcmd);
        }

        public override void Execute(ProjectItem item)
        {
            // Opens an item by calling the view command's click handler directly, with this module
            // as sender.
            this.viewcmd.OnClick(this, item);
        }
    }
}
