/*
 * Registers the "Procedures" module through MEF as an IModule for a fixed list of relational
 * providers. The constructor builds the command set: new, edit, drop, an execute command with
 * sub-commands, and a report. It takes the execute command's first sub-command as the module's
 * ExecuteCommand. Init runs the base initialization and makes the module its own item provider. It
 * then copies the connection and services into every command, which must happen before any
 * command's OnClick reads them. Execute forwards a project item straight to the execute command.
 */
#region Using directives

using System.ComponentModel.Composition;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

#endregion

namespace Cymevio.Database.Main
{
    [Export(typeof (IModule))]
    public class ProceduresModule : BaseDbObjectModule
    {
        public ProceduresModule()
        {
            RibbonBarName = "Database";
            Name = "dbProcedures";
            ModuleName = "Procedures";
            Title = "Procedures";
            Tooltip = "Procedures";
            AddToToolBar = true;
            ProjectStorage = false;
            Priority = 4;
            DbObjectType = DbObjectType.Procedure;
            // Fifteen provider types are added. ProviderType.Mongo is not among them.
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.AzureSql);
            SupportedProviderTypes.Add(ProviderType.Sqlite);
            SupportedProviderTypes.Add(ProviderType.OleDb);
            SupportedProviderTypes.Add(ProviderType.Odbc);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.Npgsql);
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.Extended);
            SupportedProviderTypes.Add(ProviderType.Postgre);
            SupportedProviderTypes.Add(ProviderType.Pervasive);
            SupportedProviderTypes.Add(ProviderType.SqlCe);
            SupportedProviderTypes.Add(ProviderType.SqlAnywhere);
            SupportedProviderTypes.Add(ProviderType.Jet);
            ConnectionRequired = true;
            SmallIcon = ImageLibZip.GetResource("Procedure", 16);
            LargeIcon = ImageLibZip.GetResource("Procedure", 32);
            ItemIcon = SmallIcon;
            ConnectionRequired = true;
            ViewPreview = false;
            // This command is marked as a context command, so it belongs to the context menu.
            Commands.Add(new DbProcedureNew
            {
                CommandType = AppCommnadType.Context
            });
            Commands.Add(new DbProcedureEdit());
            Commands.Add(dropCmd);
            // The execute command is kept in a field so that Execute can call it directly.
            // BeginGroup starts a new group before it.
            viewcmd = new DbProcedureExecute {BeginGroup = true};
            Commands.Add(viewcmd);
            // This assumes DbProcedureExecute has at least one sub-command after construction, or
            // indexing [0] throws.
            ExecuteCommand = viewcmd.SubCommands[0];

            Commands.Add(new DbObjectReport {BeginGroup = true, AddContextMenu = true, AddToToolBar = false});
        }

        /// <summary>
        /// Command wiring runs after base.Init, so each command receives the ims, iapp, mainService
        /// and ips values as they stand once the base has run. Every entry in Commands must be a
        /// BaseAppCommand, or the foreach cast throws.
        /// </summary>
        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            ItemProvider = this;
            foreach (BaseAppCommand etkinlikGoster in Commands)
            {
                etkinlikGoster.Connection = cd;
                etkinlikGoster.ims = ims;
                etkinlikGoster.iapp = iapp;
                etkinlikGoster.mainService = mainService;
                etkinlikGoster.ips = ips;
            }
        }
        /// <summary>
        /// This calls the execute command itself rather than ExecuteCommand, its first sub-command.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this,item);
        }
        private readonly DbProcedureExecute viewcmd;
    }
}
