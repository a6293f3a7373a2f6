/*
 * Exports the Searches module as an IModule through MEF, so a composition container can discover
 * it. The constructor sets fixed metadata, icons and the file filter. Init then registers a New
 * and a View command and makes the View command the module's ExecuteCommand, and Execute forwards
 * opened items to that same command.
 */
using System.ComponentModel.Composition;
using Cymevio.Database.Search;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Data.Base;


namespace Cymevio.Business.Search
{
    [Export(typeof(IModule))]
    public class SearchModule : BaseModule
    {
        /// <summary>
        /// Null until Init runs, so Execute must only be called after Init.
        /// </summary>
        ViewReportCommand viewcmd;

        string ext = ".dsearch";
        /// <summary>
        /// Holds a display label and the *.dsearch pattern separated by a bar, the Windows
        /// file-dialog filter format.
        /// </summary>
        private readonly string filter = "Data Search (*.dsearch)|*.dsearch";
        string subFileExtensin = "_Preview.png";

        public SearchModule()
            : base()
        {
            IsFree = true;

            ModuleName = "Searches";
            this.Name = "Searches";
            this.Title = "Searches";
            TitleShort = "Searches";
            Tooltip = "Data Searches";

            Priority = 200;

            DataType = typeof(SearchDefinition);
            ItemIcon = Properties.Resources.db_find_16;
            SmallIcon = Properties.Resources.db_find_16;
            LargeIcon = Properties.Resources.db_find_24;

            this.Filter = filter;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            NewReportCommand newcmd = new NewReportCommand();
            // Gives the command the module's name, Searches, which is the same value its own
            // constructor already set.
            newcmd.ModuleName = ModuleName;

            Commands.Add(newcmd);

            viewcmd = new ViewReportCommand();

            ExecuteCommand = viewcmd;

            Commands.Add(viewcmd);

         }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
    }
}
