/*
 * Registers project-stored MongoDB items with two commands, a map-reduce command and a query
 * command. Neither is set as the module's ExecuteCommand; GetExecuteCommand picks one for each
 * item from its file name instead. The connection-level Init hands the connection and the module's
 * services to both commands.
 */
using System;
using System.ComponentModel.Composition;
using Cymevio.Base;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Objects;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class MongoDBModule : BaseModule
    {
        internal static readonly string SPEXEC_Ext = " .mon";
        private MapReduceCmd monmapr;
        private MongoDbQuery monquery;

        public MongoDBModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            RibbonBarName = "Database";
            Name = "SProcedureExecuterModule";
            ModuleName = "MongoDB";
            Title = "MongoDB";
            Tooltip = "MongoDB";
            AddToToolBar = false;
            ProjectStorage = true;
            Priority = 9;
            SupportedProviderTypes.Add(ProviderType.MongoDB);
            ConnectionRequired = false;
            ViewPreview = false;
            FileExtensions = SPEXEC_Ext;
            monmapr = new MapReduceCmd
            {
                CommandType = AppCommnadType.MultiCommand
            };            
            Commands.Add(monmapr);
            monquery = new MongoDbQuery()
            {
                CommandType = AppCommnadType.MultiCommand
            };
            Commands.Add(monquery);

            ExecuteCommand = null;
        }

        /// <summary>
        /// Chooses by name suffix: "totals.monmapr" gets the map-reduce command, and any other name
        /// gets the query command. An obj that is not a ProjectItem throws from the cast, which
        /// sits before the try. A null item or a null name is caught, shown as an error, and yields
        /// null.
        /// </summary>
        public override BaseAppCommand GetExecuteCommand(object obj)
        {
            ProjectItem pi = (ProjectItem) obj;
            try
            {
                if (pi.Name.EndsWith(".monmapr"))
                    return monmapr;
                else
                    return monquery;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return null;
        }

        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            // Runs after base.Init and covers both commands built in the constructor.
            foreach (var cmd in Commands)
            {
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = MainService;
                cmd.ips = ips;
            }
        }
    }
}
