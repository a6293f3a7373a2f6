/*
 * Registers Octave scripting as an application module that a MEF container can discover through
 * its IModule export. The constructor fills in ribbon placement, the file filter, icons and
 * storage options. Init then creates the New and Open root commands and keeps the Open one in
 * viewcmd. Execute opens a project item by forwarding it to that command, so Init must have run
 * first. ExecuteItem runs a stored script without an editor: it loads the file text, gathers data
 * sets, runs them through an interpreter engine with the Octave renderer and returns the single
 * result set.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Python.Engine;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Cymevio.Scripting.Octave
{
    [Export(typeof(IModule))]
    public class OctaveModule : BaseModule
    {
        public const string R_File_Extension = ".m";

        public const string R_File_Filter = "Octave Script (*.m)|*.m| All files (*.*)|*.*";

        public const string Module_Name = "Octave";

        /// <summary>
        /// Null until Init runs; Execute and ExecuteCommand both depend on it.
        /// </summary>
        OpenScriptCmd viewcmd;

        public OctaveModule()
        {
            Name = "OctaveScripting";
            Title = Module_Name;
            TitleShort = Module_Name;
            Tooltip = "Octave Scripting";
            ModuleName = Module_Name;
            RibbonMenuName = "Math";
            RibbonBarName = Module_Name;
            ExecuteCommand = viewcmd;

            Priority = 303;
            Filter = R_File_Filter;
            FileExtensions = R_File_Extension;
            Priority = 5005;
            ConnectionRequired = false;
            ProjectStorage = true;
            ViewPreview = false;
            ProjectStorage = true;
            // The flags are combined, so both a data provider and a connection are optional.
            DataSourceOption = DataSourceOption.OPTIONAL_PROVIDER | DataSourceOption.OPTIONAL_CONN;
            ViewPreview = false;
            BeginGroup = false;
            CanAddMore = false;
            SmallIcon = Properties.Resources.Octave16;
            ItemIcon = Properties.Resources.Octave16;
            LargeIcon = Properties.Resources.Octave32;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            NewScriptCmd newCommand = new NewScriptCmd(this);
            newCommand.Init(iapp, ifsp, ips);
            commands.Add(newCommand);
            viewcmd = new OpenScriptCmd(this);
            viewcmd.ModuleName = ModuleName;
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);
            // Assigned once viewcmd exists, so the module's execute command is the Open command
            // built above.
            ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

        public override List<System.Data.DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            string dataSource = string.Empty;

            string data = ips.GetFileContent(pitem.ModuleName, pitem.Name);
             var dslist= DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic, ref dataSource);
            OctaveScriptRenderer renderer = new OctaveScriptRenderer();
            // The interpreter path is resolved for the Octave module name, and the renderer
            // rewrites file and plot arguments before the script runs.
            var engine = new Scripting.Engine.Interpreter.InterpreterScriptEngine(Scripting.Controls.ScriptingGuiHelper.GetExepath(ifsp, ims, Module_Name, ""), ifsp, renderer);
            
            var result = engine.ExecuteScriptSynch(null, null, dslist, data);
            return new List<System.Data.DataSet>(new System.Data.DataSet[] { result.ResultDataSet });

        }
    }



}
