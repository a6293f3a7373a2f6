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
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Net;

namespace Cymevio.Business.RProject
{
    /// <summary>
    /// The project's R scripts (.r), run by Rscript. The dashboard's R widgets get their data
    /// through ExecuteItem.
    /// </summary>
    [Export(typeof(IModule))]
    public class RModule : BaseModule
    {
        /// <summary>
        /// This is the key for the module's items and its Rscript path setting. The constructor
        /// copies it into ModuleName.
        /// </summary>
        public const string Module_Name = "RSta";

        private OpenRScriptCommand viewcmd;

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
            Priority = 5006;
            ConnectionRequired = false;
            ProjectStorage = true;
            ViewPreview = false;
            DataSourceOption = DataSourceOption.OptionalDataSource;
            SmallIcon = ImageLib.Script16;
            ItemIcon = ImageLib.Script16;
            LargeIcon = ImageLib.Script16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            var newcmd = new RScriptNew(this);
            newcmd.Init(iapp, ifsp, ips);
            commands.Add(newcmd);

            viewcmd = new OpenRScriptCommand(this);
            viewcmd.Init(iapp, ifsp, ips);
            commands.Add(viewcmd);
            // viewcmd is assigned only here, so Execute called before Init throws a null
            // reference.
            ExecuteCommand = viewcmd;

            var exepath = new ExePathSelectionCmd(this);
            // ModuleName equals Module_Name, the key ExecuteItem passes to GetExepath.
            exepath.ModuleName = ModuleName;
            exepath.Init(iapp, ifsp, ips);
            commands.Add(exepath);
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

        /// <summary>
        /// Runs a stored script with Rscript on the data sets of its data source and returns the
        /// result as a one-element list.
        /// </summary>
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            string script = ips.GetFileContent(pitem.ModuleName, pitem.Name);
            List<DataSet> dsl = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

            // The path is looked up on every run, so a newly chosen path applies to the next run.
            string rexePath = ScriptingGuiHelper.GetExepath(ifsp, ims, RModule.Module_Name, RExePath.GetRExePath());
            var engine = new InterpreterScriptEngine(rexePath, ifsp, new RScriptRenderer());
            // This call blocks until Rscript finishes.
            ExecuteResultData erd = engine.ExecuteScriptSynch(null, dsl, paramsDic, script);

            // Only the script's result is returned. The input data sets are not included.
            return new List<DataSet>() { erd.ResultDataSet };
        }
    }
}
