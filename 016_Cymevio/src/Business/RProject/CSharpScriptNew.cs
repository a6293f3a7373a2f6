using System;
using System.Data;

using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Base.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Controls;
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;

namespace Cymevio.Business.RProject
{
    using Language = Cymevio.Language.Framework.Language;
    public class CSharpScriptNew : BaseAppCommand
    {
        public CSharpScriptNew(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            this.Name = "CSharpScriptNew";
            this.Title = "C#-R Script";
            this.Tooltip = "New C#-R Script";
            this.ItemIcon = ImageLib.New16;
            this.CommandType = AppCommnadType.New;
            this.FileExtension = ".cs";
            this.DataSourceOption = DataSourceOption.MustDataSource;
            this.ModuleName = "RSta";
            this.CanAddMore = true;
        }
        public override bool OnClick(object sender, object obj)
        {
            var item = obj as ProjectItem;
            string path = @"Scripts\CSharp\R";
            bool cancel = false;
#if !EQUATIONSERVER
            TemplateSelectionDialog.Show(mainService, mainService.SharedPath, path, out cancel);
#endif
            if (cancel)
                return false;
            if (item.DbProvider != null)
            {
                var cdata = item.DbProvider.ConnectionData;
            }

            var editorControl = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(item);
            editorControl.ModuleName = "RSta";
            editorControl.FileFilter = "R-C# Script (*.cs)|*.cs| All files (*.*)|*.*";
            editorControl.FileExtension = ".cs";

            IScriptEngine engine = new NetCommonScriptEngine(Language.CSharpLinq, item.DbProvider);
            engine.Init();
            editorControl.InitScriptEngine(engine, Language.CSharpLinq, true);
            return true;
        }
    }

    public class OpenCSRScriptCommand : BaseAppCommand
    {
        public OpenCSRScriptCommand(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            this.Name = "Open";
            this.Title = "Open C#-R Script";
            this.TitleShort = "Open C#-R";
            this.Tooltip = "Open C#-R Script";
            this.CommandType = AppCommnadType.Open;
            this.FileExtension = ".cs";
            this.ModuleName = "RSta";
            this.DataType = typeof(FileInfoData);
            this.SmallIcon = ImageLib.SqlScriptOpen16;
            this.LargeIcon = this.SmallIcon;
        }

        public override bool CanExecute(object obj)
        {
            ProjectItem item = (ProjectItem)obj;
            if (item.Name.EndsWith(".cs", StringComparison.OrdinalIgnoreCase)
                || item.Name.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        public override bool OnClick(object sender, object obj)
        {
            var item = obj as ProjectItem;
            var cdata = item.DbProvider?.ConnectionData;

            var editorControl = mainService.AddWorkbenchControl<CSharpBaseScriptEditorlWpf>(item);
            editorControl.FileFilter = "R-C# Script (*.cs)|*.cs| All files (*.*)|*.*";
            editorControl.FileExtension = ".cs";
            IScriptEngine engine = new NetCommonScriptEngine(Language.CSharpLinq, item.DbProvider);
            engine.Init();
            editorControl.InitScriptEngine(engine, Language.CSharpLinq, true);
            ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, editorControl, "CSharp-Mode.xshd");
            return true;
        }
    }
}
