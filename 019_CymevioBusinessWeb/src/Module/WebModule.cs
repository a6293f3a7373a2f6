/*
 * MEF-exported module that registers the web page feature with the host: its name, .html file
 * filter, ribbon group, icons and commands. Init creates, initialises and adds the new, edit and
 * view commands, and makes the view command the module's execute command.
 */
using System.ComponentModel.Composition;

using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Web.Module;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using Cymevio.Web.Reporting;

namespace Cymevio.Business.Web.Module
{
    /// <summary>
    /// The Export attribute lets MEF discover this class as an IModule.
    /// </summary>
    [Export(typeof(IModule))]
    public class WebModule : BaseModule
    {
        public const string Module_Name = "Web";
        public const string File_Filter = "Web Page (*.html)|*.html";
        /// <summary>
        /// The view commands test item names against this suffix with EndsWith, so the match is
        /// case-sensitive.
        /// </summary>
        public const string File_Extension = ".html";

        public WebModule()
        {
            this.RibbonBarName = "Visualization";
            this.IsFree = true;

            this.Name = "WebModule";
            this.Title = "Pages";
            this.TitleShort = "Page";
            this.Tooltip = "Web Pages";
            ViewPreview = false;

            Priority = 109;
            this.ModuleName = Module_Name;
            this.Filter = File_Filter;
            this.FileExtensions = File_Extension;

            this.ItemIcon = Resources.WebPage16;
            this.LargeIcon = Resources.WebPage32;
            this.SmallIcon = Resources.WebPage16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            //new web pages
            var newWebPageCommand = new NewWebPageCommand();
            // Each command is initialised before being added; Init supplies the services that
            // OnClick later reads.
            newWebPageCommand.Init(iapp, ifsp, ips);
            this.Commands.Add(newWebPageCommand);

            //edit pages
            var editwebPageCommand = new EditWebPageCommand();
            editwebPageCommand.Init(iapp, ifsp, ips);
            this.Commands.Add(editwebPageCommand);

            //view
            var viewWebPageCommand = new ViewWebPageCommand();
            viewWebPageCommand.Init(iapp, ifsp, ips);
            // The view command serves both as the default execute action and as a listed command.
            this.ExecuteCommand = viewWebPageCommand;
            this.Commands.Add(viewWebPageCommand);
        }
    }
}
