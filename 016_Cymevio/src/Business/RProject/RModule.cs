using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.RProject.Engine;
using Cymevio.Business.RProject.Module;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine.Net;
using Torrato.Business.R.Engine;

namespace Cymevio.Business.RProject
{
    /// <summary>
    /// R scripts of the project (.r, and C#-R scripts), run by R's Rscript. The dashboards run its
    /// items by the module name RSta through ExecuteItem.
    /// </summary>
    [Export(typeof(IModule))]
    public class RModule : BaseModule
    {
        public const string Module_Name = "RSta";

        private OpenScriptCmd viewcmd;

        public RModule()
        {
            IsFree = true;
            Name = "RScripting";
            Title = "R";
            TitleShort = "R";
            Tooltip = "R Scripting";
            ModuleName = Module_Name;
            RibbonMenuName = "Scripting";
            RibbonBarName = "R";
            Filter = "R Script (*.r)|*.r| All files (*.*)|*.*";
            FileExtensions = ".r";
            ConnectionRequired = false;
            ProjectStorage = true;
            ViewPreview = false;
            CanAddMore = false;
            DataSourceOption = DataSourceOption.OptionalDataSource;
            SmallIcon = ImageLib.Script16;
            ItemIcon = ImageLib.Script16;
            LargeIcon = ImageLib.Script16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            var newcmd = new NewScriptCmd(this);
            newcmd.Init(iapp, ifsp, ips);
            commands.Add(newcmd);

            viewcmd = new OpenScriptCmd(this);
            viewcmd.Init(iapp, ifsp, ips);
            commands.Add(viewcmd);
            ExecuteCommand = viewcmd;

            var csnewcmd = new CSharpScriptNew(this);
            csnewcmd.Init(iapp, ifsp, ips);
            commands.Add(csnewcmd);

            var csopencmd = new OpenCSRScriptCommand(this);
            csopencmd.Init(iapp, ifsp, ips);
            commands.Add(csopencmd);
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

        /// <summary>
        /// Runs the stored script with the configured Rscript on the data sets of the item's data
        /// source; the result is the engine's result data set.
        /// </summary>
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            string script = ips.GetFileContent(pitem.ModuleName, pitem.Name);
            List<DataSet> dsl = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

            string rexePath = ScriptingGuiHelper.GetExepath(ifsp, ims, "R", RExePath.GetRExePath());
            var engine = new RScriptEngine(rexePath, ifsp, new RScriptRenderer());
            ExecuteResultData erd = engine.ExecuteScriptSynch(null, dsl, paramsDic, script);

            return new List<DataSet>() { erd.ResultDataSet };
        }
    }
}
