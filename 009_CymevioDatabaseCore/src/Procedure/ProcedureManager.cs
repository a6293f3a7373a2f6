/*
 * Creates, drops and prepares for editing stored procedures, which are treated as functions on
 * PostgreSQL. Creation runs the caller's full SQL text unchanged. It reports success or error
 * through the msgService inherited from the base class, which the constructor sets up with Init.
 * Dropping builds DROP PROCEDURE or DROP FUNCTION from a name. GetProcedureCode turns a stored
 * definition into an ALTER script with a line break after each comma.
 */
using System;
using System.Text.RegularExpressions;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Procedure
{
    public class ProcedureManager : BaseDbObjectManager
    {
        public ProcedureManager(DatabaseProvider provider, IMessageService ims)
        {
            Init(provider, ims);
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
                // On PostgreSQL, an error message containing 42704 gets a hint about loading
                // plpgsql appended. Every other error is shown as it is.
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
                string sqlCmd = string.Format("DROP PROCEDURE {0}", procedureName);
                if (provider.ProviderType == ProviderType.PostgreSQL)
                {
                    sqlCmd = string.Format("DROP FUNCTION {0}", procedureName);
                }

                // No success dialog is shown, so callers learn the outcome only from the return
                // value.
                provider.ExecuteNonQuery(sqlCmd);

                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex);
            }
            return false;
        }

        /// <summary>
        /// Replaces the first "CREATE" and breaks after every comma outside string literals and
        /// line comments.
        /// </summary>
        public string GetProcedureCode(DatabaseProvider provider, DbProcedure procData)
        {
            // The match is case-sensitive and limited to one occurrence, so only the first
            // uppercase "CREATE" changes. A lowercase "create" is left alone.
            string code = new Regex("CREATE").Replace(procData.Definition, "ALTER", 1);
            // Quoted strings and -- comments are matched whole and returned unchanged, so commas
            // inside them stay on one line. For example, "p(a int, b int) AS SELECT 'x,y'" becomes
            // "p(a int,\n b int) AS SELECT 'x,y'".
            return Regex.Replace(code, "'[^']*'|--[^\n]*|,", m => m.Value == "," ? ",\n" : m.Value);
        }
    }
}
