/*
 * Registers a module, exported as IModule, that lists, creates, opens and runs C# script files
 * kept in project storage. Init builds two commands: a "new" command that either applies a
 * template or opens a script editor bound to a fresh .NET script engine, and an "open" command
 * derived from it that accepts only names ending in .cs. The open command is also ExecuteCommand
 * and the target of Execute, so Init must run before Execute. GetItems merges project items from
 * the "Scripts" folder and from the module's own folder, keeping those whose file path ends in
 * .cs. ExecuteItem reads the script text, builds input data sets, runs the script synchronously
 * and returns each query result as a DataSet.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Framework.Data;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Framework;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Drawing;

namespace Cymevio.Database.Main
{
    using Language = Cymevio.Language.Framework.Language;
    [Export(typeof(IModule))]
    public class CSharpModule : BaseModule, IModuleItemProvider
    {
        /// <summary>
        /// Dialog filter made of description and pattern pairs separated by '|': .cs files first,
        /// then all files.
        /// </summary>
        public const string File_Filter = "C# Script (*.cs)|*.cs| All files (*.*)|*.*";
        public const string File_Extension = ".cs";
        /// <summary>
        /// Assigned in Init and used by Execute; it stays null until Init has run.
        /// </summary>
        private OpenScriptCommand viewcmd;

        public const string Module_Name = "CSharp";
        /// <summary>
        /// One collection is reused by every GetItems call: each call clears and refills it, so a
        /// caller holding an earlier result sees it change.
        /// </summary>
        private DbObjectCollection<DbObject> items = new DbObjectCollection<DbObject>();

        public CSharpModule()
        {
            this.Name = "CSharpModule";
            Title = " C# ";
            Tooltip = "C# Script";
            TitleShort = "C#";
            ModuleName = Module_Name;
            RibbonBarName = Module_Name;
            RibbonMenuName = "Scripting";
            Filter = File_Filter;
            FileExtensions = File_Extension;
            // The module is its own item provider, so its listing comes from GetItems below.
            ItemProvider = this;
            Priority = 20;
            DataSourceOption = DataSourceOption.None;
            BeginGroup = false;
            CanAddMore = false;

            SmallIcon = (Image)Resources.CSharp16;
            ItemIcon = (Image)Resources.CSharp16;
            LargeIcon = (Image)Resources.CSharp32;
            ProjectStorage = true;
        }



        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            // The script source is the stored file content for this item's name within the item's
            // module storage.
            string content = ips.GetFileContent(pitem.ModuleName, pitem.Name);

            // MainService must implement IDataSetProvider, or this cast throws
            // InvalidCastException before anything runs.
            List<DataSet> dsList = ((IDataSetProvider)MainService).GetDataSetList(pitem, pitem.DataSource, paramsDic);
            // A new engine is created and initialised on each call, so no engine state carries
            // over between executions.
            IScriptEngine se = new NetCommonScriptEngine(Language.CSharp, pitem.DbProvider);
            se.Init();
            // The synchronous call blocks until the script has finished.
            ExecuteResultData resultData = se.ExecuteScriptSynch(pitem.DbProvider, dsList, paramsDic, content,null);
            List<DataSet> result = new List<DataSet>();
            // QueryResult must be a List<object>, or the cast throws. Elements that are not
            // DataSets become null through "as" and are still added, so results [DataSet, "x"]
            // give [DataSet, null].
            foreach (object o1 in (List<object>)resultData.QueryResult)
            {
                DataSet ds = o1 as DataSet;
                result.Add(ds);
            }
            return result;
        }

        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            // Clearing first stops repeated calls from adding the same items twice.
            this.items.Clear();
            List<DbObject> managedProjectItems = new List<DbObject>();

            // Both the shared "Scripts" folder and this module's folder can hold files of other
            // types, hence the extension filter below.
            DbObjectCollection<DbObject> dmlitems = ips.GetItems("Scripts", "");
            managedProjectItems.AddRange(dmlitems);

            DbObjectCollection<DbObject> register = ips.GetItems(Module_Name, "");
            managedProjectItems.AddRange(register);

            // The foreach casts every element to ProjectItem; any other DbObject in either list
            // throws InvalidCastException.
            foreach (ProjectItem pi1 in managedProjectItems)
            {
                // This EndsWith is case-sensitive, so "Test.CS" is skipped here, while
                // OpenScriptCommand.CanExecute ignores case.
                if (pi1.FilePath.EndsWith(File_Extension))
                {
                    items.Add(pi1);
                }
            }

            return this.items;
        }


        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            // The new-script command is bound to this module and receives the same services before
            // it is added to the command list.
            CSharpScriptNew CSharpScriptNew = new CSharpScriptNew(this);
            CSharpScriptNew.Init(iapp, ifsp, ips);

            commands.Add(CSharpScriptNew);


            // The open command inherits the editor logic of CSharpScriptNew and differs in
            // CommandType, which is passed to the template helper, and in CanExecute.
            viewcmd = new OpenScriptCommand(this);
            CSharpScriptNew.Init(iapp, ifsp, ips);
            viewcmd.ParentModule = this;
            viewcmd.ModuleName = ModuleName;
            viewcmd.Init(iapp, ifsp, ips);

            this.Commands.Add(viewcmd);

            // Making the open command the execute command means the default action on an item
            // opens it in the editor.
            ExecuteCommand = viewcmd;

        }

        public override void Execute(ProjectItem item)
        {
            // viewcmd is set only in Init, so calling Execute earlier throws
            // NullReferenceException.
            viewcmd.OnClick(this, item);
        }

    }

    /// <summary>
    /// Creates a C# script item. OnClick first offers the item to the template helper and opens an
    /// editor with a C# engine only when the helper returns false.
    /// </summary>
    public class CSharpScriptNew : BaseAppCommand
    {
        public CSharpScriptNew(BaseModule baseModule)
                : base(baseModule)
        {
            this.Name = "CSharpScriptNew";
            this.Title = "New C# Script";
            TitleShort = "New";
            Tooltip = "New C# Script";
            this.ItemIcon = (Image)ImageLib.New16;
            this.CommandType = AppCommnadType.New;
            FileExtension = CSharpModule.File_Extension;
            DataSourceOption = DataSourceOption.Optional;
            this.ModuleName = CSharpModule.Module_Name;
            CanAddMore = true;
            DataType = typeof(string);
        }

        public override bool OnClick(object sender, object obj)
        {
            // obj must be a ProjectItem; any other type throws InvalidCastException.
            ProjectItem pi = (ProjectItem)obj;

            // The helper receives the command type and the "Scripts\CSharp" folder. When it
            // returns true, the method returns at once and no editor or engine is created.
            if (TemplateScriptHelper.GetContent(mainService, pi, CommandType, "Scripts\\" + CSharpModule.Module_Name) == true)
            {
                return true;
            }

            // The editor takes its extension, filter and module name from the parent module, so it
            // uses the same settings as the module's listing.
            BaseNetScriptWorkControlWpf ce = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(pi);
            ce.FileExtension = ParentModule.FileExtensions;
            ce.FileFilter = ParentModule.Filter;
            ce.ModuleName = ParentModule.ModuleName;
            ce.ProjectItem = pi;
            // The engine uses the item's own provider and is initialised before it is attached.
            // The true flag passes through to InitScriptEngine.
            NetCommonScriptEngine netscriptEngine = new NetCommonScriptEngine(Language.CSharp, pi.DbProvider);

            netscriptEngine.Init();
            ce.InitScriptEngine(netscriptEngine, Language.CSharp, true);

            return true;

        }


    }

    /// <summary>
    /// Opens an existing C# script through the inherited OnClick, with CommandType Open. It is
    /// restricted to items whose names end in .cs.
    /// </summary>
    public class OpenScriptCommand : CSharpScriptNew
    {
        public OpenScriptCommand(BaseModule baseModule)
                : base(baseModule)
        {

            this.Name = "Open";
            this.Title = "Open C# Script";
            TitleShort = "Open";
            Tooltip = "Open C# Script";
            FileExtension = CSharpModule.File_Extension;
            CommandType = AppCommnadType.Open;
            ModuleName = CSharpModule.Module_Name;
            this.SmallIcon = (Image)ImageLib.SqlScriptOpen16;
            this.LargeIcon = this.SmallIcon;
            DataType = typeof(string);
        }

        public override bool CanExecute(object obj)
        {
            // The match ignores case, so "Report.CS" is accepted. A null obj or a non-ProjectItem
            // throws.
            if (((ProjectItem)obj).Name.EndsWith(CSharpModule.File_Extension, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
