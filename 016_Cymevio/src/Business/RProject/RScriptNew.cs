/*
 * Command that creates a new R script in the RSta module. OnClick first lets TemplateScriptHelper
 * handle the template content under Scripts\R. It then adds a script editor to the workbench and
 * gives it an InterpreterScriptEngine, which runs the resolved R executable through an
 * RScriptRenderer. Finally it points the editor at the main service's data sets and the item's
 * data source. OpenRScriptCommand inherits this OnClick unchanged.
 */
using Cymevio.Common;
using Cymevio.Common.Framework;

using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;
using Cymevio.Common.Data;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Base.Controls;
using Cymevio.Business.RProject.Module;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Business.RProject.Engine;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine.Interpreter;
using System.Data;
using Cymevio.Base.Controls.Wpf;
using System.Data.SqlClient;

namespace Cymevio.Business.RProject
{
    using Language = Cymevio.Language.Framework.Language;
    public class RScriptNew : BaseAppCommand
    {
        public RScriptNew(BaseModule parentModule)
        {
            ParentModule = parentModule;
            Name = "RScriptNew";
            Title = "New";
            TitleShort = "New";
            Tooltip = "New R Script";
            ItemIcon = ImageLib.New16;
            CommandType = AppCommnadType.New;
            FileExtension = ".r";
            // The data source is optional here, unlike the C#-R commands, which is why DbProvider
            // is read with the null-conditional operator below.
            DataSourceOption = DataSourceOption.OptionalDataSource;
            ModuleName = "RSta";
            CanAddMore = true;
        }
 
        public override bool OnClick(object sender, object obj)
        {
            var item = obj as ProjectItem;
            // When the helper returns true, the click ends with false and no editor is opened.
            if (TemplateScriptHelper.GetContent(mainService, item, this.CommandType, "Scripts\\R")) return false;

            var cdata = item.DbProvider?.ConnectionData;

            var editorControl = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(item);
            editorControl.FileFilter = "R Script (*.r)|*.r| All files (*.*)|*.*";
            editorControl.FileExtension = ".r";
                        

            string rexePath = ScriptingGuiHelper.GetExepath(ifsp, ims, RModule.Module_Name, RExePath.GetRExePath());
            // The engine is the base InterpreterScriptEngine rather than the RScriptEngine
            // subclass, so ExportResultToHtml is not reachable through this editor.
            var engine = new InterpreterScriptEngine(rexePath, ifsp, new RScriptRenderer());
            editorControl.InitScriptEngine(engine, Language.R, true);

            // The main service becomes the editor's data set provider, and the item's data source
            // name is passed along with it.
            editorControl.DataSetProvider = mainService; 
            editorControl.DataSourceName = item.DataSource;

            // Highlighting loads the Python mode definition file, even though the script language
            // is R.
            ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, editorControl, "Python-Mode.xshd");

            return true;
        }
    }
}
