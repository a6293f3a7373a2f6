/*
 * Groups the query-script modules under one module. The constructor configures it and calls
 * Init(), which registers OpenScript as its default command and creates the master-detail, JQL,
 * query-builder and SQL sub-modules. The host-facing Init overloads then pass on the ribbon menu,
 * services and connection. ExecuteItem runs a stored script through the C# script engine and
 * returns its first result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.MasterDetailView.Module;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine;

namespace Cymevio.Database.Main
{
    /// <summary>
    /// Exported through MEF as an IModule so the host can discover it.
    /// </summary>
    [Export(typeof(IModule))]
    public class ScriptsModule : BaseModule
    {
        public static string Menu_Name = "HOME";
        /// <summary>
        /// Sub-module references are kept so the Init overloads can update and initialise them
        /// after construction.
        /// </summary>
        public SQLQueryModule sqlMod;
        public SqlQueryBuilderModule sqlBuildMod;
        public JqlQueryModule jqlMod;
        public MasterDetailModule mdModule;

        public ScriptsModule()
        {

            Name = "ScriptsModule";
            Title = "Query Scripts";
            Tooltip = "Query Scripts";
            ModuleName = "Scripts";
            DataType = typeof(String);
            RibbonBarName = "Query";
            RibbonMenuName = Menu_Name;
            DataSourceOption = DataSourceOption.ProjectItem;
            ItemIcon = ImageLib.Script16;
            SmallIcon = ItemIcon;
            LargeIcon = ImageLibZip.GetResource("Script", 32);
            AddCommandsToMenuBar = false;
            AddToToolBar = false;
            AddToMenuBar = false;
            BeginGroup = true;
            Priority = 999;
            CanAddMore = true;
            IsFree = false;
            ProjectStorage = true;

            // Called last, after RibbonMenuName is set, so each sub-module copies Menu_Name.
            Init();

        }

        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            // The script text is read by the item's module name and name, while the data sets and
            // the provider both come from the item's DataSource. The resolved provider is stored
            // back on the item.
            var val = this.ips.GetFileContent(pitem.ModuleName, pitem.Name);
            List<DataSet> dslist = MainService.GetDataSetList(pitem, pitem.DataSource, null);

            pitem.DbProvider = ips.GetDbProvider(pitem.DataSource);

            var objret = ScriptEngineFactory.CreateEngine(ScriptEngineType.CSharpCommon, Cymevio.Language.Framework.Language.CSHARP, mainService, ips, pitem.DbProvider).ExecuteScript(pitem.DbProvider, dslist, val);

            // Only the first error is shown, and null is returned instead of a list.
            if (objret != null && objret.Errors.Count > 0)
            {
                ims.ShowErrorDialog(objret.Errors[0].ErrorText);
                return null;
            }

            List<DataSet> dslistout = new List<DataSet>();
            // Only the first query result is returned, and with no result the list is empty. A
            // first result that is not a DataSet adds a null entry.
            if (objret != null && objret.QueryResult.Count > 0)
            {
                var ds = objret.QueryResult[0] as DataSet;
                dslistout.Add(ds);
            }

            return dslistout;
        }
        public void Init()
        {
            var op = new OpenScript();
            ExecuteCommand = op;
            commands.Add(op);



            mdModule = new MasterDetailModule();
            mdModule.RibbonMenuName = RibbonMenuName;
            // Gives the sub-modules priorities 600 to 603 in the order they are added.
            // JqlQueryModule's own 600 is replaced here with 601.
            mdModule.Priority = 600;
            SubModules.Add(mdModule);


            jqlMod = new JqlQueryModule();
            jqlMod.RibbonMenuName = RibbonMenuName;
            jqlMod.Priority = 601;
            SubModules.Add(jqlMod);

            sqlBuildMod = new SqlQueryBuilderModule();
            sqlBuildMod.RibbonMenuName = RibbonMenuName;
            sqlBuildMod.Priority = 602;
            SubModules.Add(sqlBuildMod);
            sqlMod = new SQLQueryModule();
            sqlMod.RibbonMenuName = RibbonMenuName;
            sqlMod.Priority = 603;
            SubModules.Add(sqlMod);


        }





        /// <summary>
        /// Copies the ribbon menu name again in case RibbonMenuName changed after construction.
        /// sqlMod, jqlMod and sqlBuildMod are initialised once here; mdModule, whose Init adds its
        /// commands, is initialised by the host with the other sub-modules.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            mdModule.RibbonMenuName = RibbonMenuName;
            jqlMod.RibbonMenuName = RibbonMenuName;
            sqlBuildMod.RibbonMenuName = RibbonMenuName;
            sqlMod.RibbonMenuName = RibbonMenuName;
            sqlMod.Init(iapp, ifsp, ips);
            jqlMod.Init(iapp, ifsp, ips);
            sqlBuildMod.Init(iapp, ifsp, ips);
        }

        public override void Init(Provider.ConnectionData cd, IFrameworkServiceProvider ifsp)
        {

            base.Init(cd, ifsp);
            // Copies the connection and this module's service references onto every command,
            // including OpenScript, so the commands use the same connection as the module.
            foreach (var item in this.Commands)
            {
                item.Connection = cd;
                item.ims = this.ims;
                item.iapp = this.iapp;
                item.mainService = this.MainService;
                item.ips = this.ips;
            }

        }



    }


}
