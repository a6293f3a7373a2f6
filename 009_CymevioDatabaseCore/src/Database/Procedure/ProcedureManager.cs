/*
 * Creates, drops and scripts stored routines, calling them functions whenever the provider type is
 * PostgreSQL. Creation runs SQL on a provider passed to each call. Dropping uses the provider
 * field inherited from BaseDbObjectManager, which the constructor hands to base.Init together with
 * the message service. Failures become error dialogs and a false result.
 */
using System;
using System.Text.RegularExpressions;
using Cymevio.Common.Framework.Base;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Database.Procedure
{
    public class ProcedureManager : BaseDbObjectManager
    {

        public ProcedureManager(DatabaseProvider provider, IMessageService ims)
        {
            base.Init(provider, ims);
        }

        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                provider.ExecuteCommand(sqlCmd);

                if (provider.ProviderType == ProviderType.PostgreSQL)
                {
                    msgService.ShowInfoDialog("The function successfully created.");
                }
                else
                {
                    msgService.ShowInfoDialog("The procedure successfully created.");
                }

                return true;
            }
            catch (Exception ex)
            {
                // Only for PostgreSQL, an error whose message contains "42704" gets the plpgsql
                // hint appended. Any other error, or the same text from another provider, is shown
                // unchanged.
                if (provider.ProviderType == ProviderType.PostgreSQL && ex.Message.IndexOf("42704") != -1)
                {
                    msgService.ShowErrorDialog(ex.Message + "\nHINT: Use 'create language plpgsql' to load the language into the database.", ex);
                }
                else
                {
                    msgService.ShowErrorDialog(ex);
                }

                return false;
            }

        }

        public override bool DropDbObject(string procedureName)
        {
            try
            {
                // With PostgreSQL the routine is dropped as a function, e.g. the name calc gives
                // "DROP FUNCTION calc" instead of "DROP PROCEDURE calc".
                string sqlCmd = string.Format("DROP PROCEDURE {0}", procedureName);

                if (provider.ProviderType == ProviderType.PostgreSQL)
                {
                    sqlCmd = string.Format("DROP FUNCTION {0}", procedureName);
                }

                // Unlike CreateDbObject, a successful drop shows no dialog, so only failures reach
                // the user.
                provider.ExecuteCommand(sqlCmd);

                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex);
            }

            return false;
        }

        public string GetProcedureCode(DatabaseProvider provider, Provider.Data.Database.ProcedureData procData)
        {
            // The first "CREATE" becomes "ALTER" (case-sensitive), and each comma outside string
            // literals and line comments gets a line break, e.g. "CREATE PROCEDURE p(a int, b int)"
            // becomes "ALTER PROCEDURE p(a int,\n b int)".
            string code = new Regex("CREATE").Replace(procData.Definition, "ALTER", 1);
            // The alternation consumes a whole quoted literal or "--" comment before a bare comma
            // can match, so commas inside them are returned unchanged. For example, in "'a,b', c"
            // the literal matches as a whole and only the following comma becomes ",\n".
            code = Regex.Replace(code, "'[^']*'|--[^\n]*|,", m => m.Value == "," ? ",\n" : m.Value);

            return code;
        }
    }


}
