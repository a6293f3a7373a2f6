/*
 * Opens a new Octave script editor in the workbench. OnClick first offers the item to the template
 * helper with the Octave scripts folder. Otherwise it adds a script work control for the item,
 * sets the .m filter and attaches an interpreter engine that uses the Octave renderer. It then
 * wires the control to the main service as its data set source and loads syntax highlighting.
 * OpenRScriptCommand derives from this class, so the same OnClick also serves it.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Scripting.Controls;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Python.Engine;

namespace Cymevio.Scripting.Octave
{
    using Language = Cymevio.Language.Framework.Language;
    /// <summary>
    /// New script document command
    /// </summary>
    public class RScriptNew : BaseAppCommand
    {
        public RScriptNew(BaseModule parentModule)
            : base(parentModule)
        {
            ParentModule = parentModule;

            Name = "RScriptNew";

            Title = "Octave Script";
            Tooltip = "New Octave Script";
            ItemIcon = ImageLib.New16;
            CommandType = AppCommnadType.APP_COMMAND_NEW;
            FileExtension = ".m";
            DataSourceOption = DataSourceOption.OPTIONAL_PROVIDER | DataSourceOption.OPTIONAL_CONN;
            this.ModuleName = "Octave";
            this.CanAddMore = true;
        }

        /// <summary>
        /// Execute New command
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;

            // A true result ends the command with false before any editor is created.
            if (TemplateScriptHelper.GetContent(mainService, pitem, CommandType, "Scripts\\Octave"))
                return false;

            var dbp = pitem.DbProvider;
            string connstr = null;
            if (dbp != null)
                connstr = dbp.ConnectionData;

            var wpf = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(pitem);
            wpf.FileFilter = "Octave Script (*.m)|*.m| All files (*.*)|*.*";
            wpf.FileExtension = ".m";
            // Each click builds a new engine and renderer, so renderer state starts fresh for
            // every editor.
            var engine = new InterpreterScriptEngine(ScriptingGuiHelper.GetExepath(ifsp, ims, "Octave", ""), ifsp, new OctaveScriptRenderer());
            wpf.InitScriptEngine(engine, Language.Octave, true);

            wpf.DataSetProvider = mainService;
            wpf.DataSourceName = pitem.DataSource;


            ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, wpf, "Python-Mode.xshd");

            return true;
        }
    }
}
