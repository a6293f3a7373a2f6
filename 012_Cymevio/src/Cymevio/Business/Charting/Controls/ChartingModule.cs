/*
 * Registers the Charts module with the host through a MEF export of IModule, giving its ribbon
 * group, titles, icons and the .mschart file type. Init gives the New, Edit and View chart
 * commands the same three services and makes View the module's execute command.
 */
using Cymevio.Business.Charting.Controls;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using System.ComponentModel.Composition;

namespace Cymevio.Business.Charting.Controls
{
    [Export(typeof(IModule))]
    public class ChartingModule : BaseModule
    {
        public const string Module_Name = "Charts";
        public const string Storage_Name = "Charts";
        /// <summary>
        /// EditChartCommand, NewNetChartCommand and ViewChartCommand each use their own ".mschart"
        /// literal, so changing File_Extension here alone leaves those commands on the old
        /// extension.
        /// </summary>
        public const string File_Filter = "Chart File (*.mschart)|*.mschart";
        public const string File_Extension = ".mschart";

        public ChartingModule()
        {
            IsFree = true;
            RibbonBarName = "Visualization";
            Name = "Charts";
            Title = "Charts";
            TitleShort = "Charts";
            Tooltip = "Charts";
            ViewPreview = true;
            Priority = 103;

            ModuleName = Module_Name;
            Filter = File_Filter;
            FileExtensions = File_Extension;

            ItemIcon = Resources.Chart16;
            LargeIcon = Resources.Chart32;
            SmallIcon = Resources.Chart16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            var nCom = new NewNetChartCommand();
            nCom.Init(iapp, ifsp, ips);
            Commands.Add(nCom);
            var editCom = new EditChartCommand();
            editCom.Init(iapp, ifsp, ips);
            Commands.Add(editCom);
            var viewChart = new ViewChartCommand();
            viewChart.Init(iapp, ifsp, ips);
            ExecuteCommand = viewChart;
            Commands.Add(viewChart);
        }
    }
}
