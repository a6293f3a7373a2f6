/*
 * Registers a project-stored item type for saved stored-procedure-execution files, with data type
 * SProcedureExecuter, usable without a database connection. The constructor builds a multi command
 * and a single command from DbProcedureExecute, tags both with this module's ModuleName, and makes
 * the single one the ExecuteCommand. On each call, the connection-level Init copies the connection
 * and the module's services into every command.
 */
using System.ComponentModel.Composition;
using Cymevio.Base;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Objects;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class SProcedureExecuterModule : BaseModule
    {
        internal static readonly string SPEXEC_Ext = " .spexec";

        public SProcedureExecuterModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            RibbonBarName = "Database";
            Name = "SProcedureExecuterModule";
            ModuleName = "ProcedureExecuter";
            Title = "Procedure Executers";
            Tooltip = "Stored Procedure Executers";
            AddToToolBar = false;
            ProjectStorage = true;
            Priority = 9;
            // Uses the same DbObjectType.ProcedureExecuter as FunctionExecuterModule; the two
            // differ in extension, data type and command set.
            DbObjectType = DbObjectType.ProcedureExecuter;
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.PostgreSql);
            SupportedProviderTypes.Add(ProviderType.Snowflake);
            SupportedProviderTypes.Add(ProviderType.Google);
            SupportedProviderTypes.Add(ProviderType.Amazon);
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.Interbase);
            SupportedProviderTypes.Add(ProviderType.Odbc);
            SupportedProviderTypes.Add(ProviderType.AnsiSql);
            SupportedProviderTypes.Add(ProviderType.Sybase);
            SupportedProviderTypes.Add(ProviderType.Db2);
            SupportedProviderTypes.Add(ProviderType.DB2L);
            SupportedProviderTypes.Add(ProviderType.SapHana);

            SmallIcon = ImageLibZip.GetResource("Procedure", 16);
            LargeIcon = ImageLibZip.GetResource("Procedure", 32);
            ItemIcon = SmallIcon;
            ConnectionRequired = false;
            ViewPreview = false;
            FileExtensions = SPEXEC_Ext;
            DataType = typeof(SProcedureExecuter);
            // The commands are created once per module instance here, not in Init, so a new
            // connection rewires the same two objects instead of replacing them.
            var spexec = new DbProcedureExecute.NewDbProcedureExecuteWithEditor
            {
                CommandType = AppCommnadType.MultiCommand,
                ModuleName = ModuleName
            };
            Commands.Add(spexec);

            var spexec2 = new DbProcedureExecute.OpenDbProcedureExecuteWithEditor
            {
                CommandType = AppCommnadType.SingleCommand,
                ModuleName = ModuleName
            };
            Commands.Add(spexec2);
            ExecuteCommand = spexec2;
        }

        /// <summary>
        /// Runs after base.Init, so each command receives ims, iapp, MainService and ips as they
        /// stand once base initialization is done. A command added to Commands afterwards gets none
        /// of them.
        /// </summary>
        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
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
