/*
 * Registers a project-stored item type for saved function-execution files, with extension .funexec
 * and data type FunctionExecuter, and needs no database connection. The constructor builds a multi
 * command and a single command from DbFunctionExecute and makes the single one the ExecuteCommand.
 * On each call, the connection-level Init copies the connection and the module's services into
 * every command.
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
    public class FunctionExecuterModule : BaseModule
    {
        /// <summary>
        /// The base module receives the value exactly as written.
        /// </summary>
        internal static readonly string FUNEXEC_Ext = ".funexec";

        /// <summary>
        /// ConnectionRequired is set to false here, unlike in FunctionsModule.
        /// </summary>
        public FunctionExecuterModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            RibbonBarName = "Database";
            Name = "FunctionExecuterModule";
            ModuleName = "FunctionExecuter";
            Title = "Function Executers";
            Tooltip = "Function Executers";
            AddToToolBar = false;
            ProjectStorage = true;
            Priority = 21;
            DbObjectType = DbObjectType.ProcedureExecuter;
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.PostgreSql);
            SupportedProviderTypes.Add(ProviderType.Snowflake);
            SupportedProviderTypes.Add(ProviderType.Google);
            SupportedProviderTypes.Add(ProviderType.Amazon);
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.OleDb);
            SupportedProviderTypes.Add(ProviderType.Odbc);
            SupportedProviderTypes.Add(ProviderType.AnsiSql);

            SmallIcon = ImageLibZip.GetResource("Function", 16);
            LargeIcon = ImageLibZip.GetResource("Function", 32);
            ItemIcon = SmallIcon;
            ConnectionRequired = false;
            ViewPreview = false;
            FileExtensions = FUNEXEC_Ext;
            DataType = typeof(FunctionExecuter);
            // Both commands are built here rather than in Init, so they exist once per module
            // instance. Each new connection rewires them but never rebuilds them.
            var cexec = new DbFunctionExecute.DbFunctionExecuteWithEditor
            {
                CommandType = AppCommnadType.MultiCommand,
                ModuleName = ModuleName

            };
            Commands.Add(cexec);
            var oexec = new DbFunctionExecute.OpenDbFunctionExecuteWithEditor
            {
                CommandType = AppCommnadType.SingleCommand,
                ModuleName = ModuleName
            };
            Commands.Add(oexec);
            ExecuteCommand = oexec;
        }

        /// <summary>
        /// Copies the connection and the module's ims, iapp, MainService and ips into each command
        /// after base.Init, so the commands see those values as base initialization leaves them. A
        /// command added to Commands afterwards does not receive them.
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
