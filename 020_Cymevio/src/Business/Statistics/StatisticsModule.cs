/*
 * Registers a Statistics module with the host through a MEF export of IModule, and its constructor
 * fixes the names, ribbon placement, file filter, priority and icons. Init builds the new, edit
 * and view commands and makes the view command the module's default. Execute forwards a project
 * item to that same view command, so Init has to run before Execute.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using WeifenLuo.WinFormsUI.Docking;
using Cymevio.Database.Objects;
using Cymevio.Common.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Win;
using Cymevio.Common.Utility;
using Cymevio.Common.Framework.Services;
using System.ComponentModel.Composition;
using Cymevio.Business.Statistics.Properties;

namespace Cymevio.Business.Statistics
{
    [Export(typeof(IModule))]
    [ModuleAttribute("Statistics", "Statistics")]
    public class StatisticsModule : BaseModule
    {
        ViewStatistics viewcmd;
        public StatisticsModule()
        {
            IsFree = false;
            RibbonMenuName = "Statistics";
            RibbonBarName = "Statistics";
            ModuleName = "Statistics";
            Name = "Statistics";
            Title = "Statistics";
            TitleShort = "Statistics";
            Tooltip = "Statistics";
            // Filter parts alternate between display text and pattern, separated by bars, so the
            // dialog offers *.sta files first and all files second.
            Filter = "Statistics(*.sta)|*.sta| All files (*.*)|*.*";
            Priority = 199;

            ItemIcon = Resources.Statistics16;
            SmallIcon = Resources.Statistics16;
            LargeIcon = Resources.Statistics24;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            NewStatistics newc = new NewStatistics(this);
            Commands.Add(newc);

            EditStatistics editc = new EditStatistics(this);
            Commands.Add(editc);

            // The view command is kept in a field because Execute calls it directly; until Init
            // runs the field is null and Execute would throw a NullReferenceException.
            viewcmd = new ViewStatistics(this);
            Commands.Add(viewcmd);
            base.ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            ((BaseAppCommand)viewcmd).OnClick(this, item);
        }


    }




}
