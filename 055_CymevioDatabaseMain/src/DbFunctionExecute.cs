/*
 * Defines the Query command for database functions. The parent command only groups two
 * subcommands. One is configured declaratively to open the FunctionExecuter tool in an
 * SPExecuteControl; the other opens a SQL query tab seeded with the selected function's
 * definition. A third variant, which is not grouped, opens the same executor tool without needing
 * a selection.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Data;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.Database.Main
{
    public class DbFunctionExecute : BaseAppCommand
    {
        public DbFunctionExecute()
        {
            Name = "DbFunctionQuery";
            Title = "Query";
            Tooltip = "Query Function";
            ItemIcon =Cymevio.Common.ImageLib.ExecuteNew16;

            SubCommands.Add(new DbFunctionExecuteWithEditor());
            SubCommands.Add(new DbFunctionQueryWithSQL());
        }

        public class DbFunctionExecuteWithEditor : BaseAppCommand
        {
            public DbFunctionExecuteWithEditor()
            {
                Name = "DbFunctionQueryEditor";
                Title = "Query With Editor";
                Tooltip = "Query With Editor";
                ItemIcon =Cymevio.Common.ImageLib.ExecuteNew16;
                RequiresItemSelection = true;

                // There is no OnClick here; the tool is described by ModuleName, DataType and
                // ControlType, and the object type is set to Procedure.
                DbObjectType = Cymevio.Database.Objects.DbObjectType.Procedure;
                CommandType = AppCommnadType.Tool;
                ModuleName = "FunctionExecuter";
                FileExtension = " .funexec";
                DataSourceOption = DataSourceOption.Server;
                DataType = typeof(FunctionExecuter);
                ControlType = typeof(SPExecuteControl);
            }
        }

        public class DbFunctionQueryWithSQL : BaseAppCommand
        {
            public DbFunctionQueryWithSQL()
            {
                Name = "DbFunctionQueryWithSQL";
                Title = "Query with SQL Editor";
                Tooltip = "Query with SQL Editor";
                ItemIcon =Cymevio.Common.ImageLib.ExecuteNew16;
                RequiresItemSelection = true;
            }

            public override bool OnClick(object sender, object obj)
            {
                // Only a DbFunction selection is handled; anything else returns false and opens no
                // tab.
                var dbObj = obj as Cymevio.Database.Objects.DbFunction;
                if (dbObj == null)
                    return false;
                // The function's name and Definition become the editor's file data, and the name
                // forms both titles; for example, GetTotal gives "GetTotal Query".
                var fileInfoData = new FileInfoData(dbObj.Name, dbObj.Definition);
                mainService.AddWorkbenchControl<SqlQueryControlWpf>(Connection, SmallIcon, dbObj.Name + " Query", dbObj.Name + " Query", true, null, fileInfoData);

                return true;
            }
        }

        public class OpenDbFunctionExecuteWithEditor : BaseAppCommand
        {
            public OpenDbFunctionExecuteWithEditor()
            {
                Name = "OpenDbFunctionExecuteWithEditor";
                Title = "Open Function Executer";
                Tooltip = "Open Function Executer";
                ItemIcon =Cymevio.Common.ImageLib.Viewmag16;
                // Unlike the editor subcommand, this one runs with nothing selected; the rest of
                // its tool settings are the same.
                RequiresItemSelection = false;
                DataSourceOption = DataSourceOption.Server;
                ModuleName = "FunctionExecuter";
                FileExtension = " .funexec";
                DataType = typeof(Objects.Procedure.FunctionExecuter);
                ControlType = typeof(SPExecuteControl);
            }
        }
    }
}
