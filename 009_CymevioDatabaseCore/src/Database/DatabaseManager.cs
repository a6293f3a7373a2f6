/*
 * Creates and drops whole databases through a provider and reports each outcome in a message
 * dialog. Creation builds a CREATE DATABASE statement and passes it to the inherited
 * BaseCreateDbObject. Dropping uses the provider and message service held in inherited fields, so
 * the constructor must set them first. The subclasses that the factory picks replace both
 * operations for particular providers.
 */
using System;
using Cymevio.Common.Framework.Base;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database
{

    public class DatabaseManager : BaseDbObjectManager
    {
        /// <summary>
        /// Hands both dependencies to the inherited Init, because DropDbObject later reads the
        /// inherited provider and msgService fields.
        /// </summary>
        public DatabaseManager(DatabaseProvider provider, IMessageService ims)
        {
            Init(provider, ims);
        }

        public override bool CreateDbObject(DatabaseProvider provider, string dbName)
        {
            // Uses the provider passed in, not the stored one. For dbName "sales" the statement is
            // CREATE DATABASE sales.
            return BaseCreateDbObject(provider, String.Format("CREATE DATABASE {0}", dbName));
        }

        public override bool DropDbObject(string dbName)
        {
            try
            {
                // Each listed provider type is refused with a warning and false before any SQL
                // runs, and the finally block still resets the cursor.
                if (provider.ProviderType == ProviderType.SQLite || 
                    provider.ProviderType == ProviderType.Odbc || 
                    provider.ProviderType == ProviderType.Oledb ||
                    provider.ProviderType == ProviderType.OracleClient || 
                    provider.ProviderType == ProviderType.OracleODBC ||
                    provider.ProviderType == ProviderType.OracleOLEDB ||
                    provider.ProviderType == ProviderType.SqlServerCe ||
                    provider.ProviderType == ProviderType.MySQLServer ||
                    provider.ProviderType == ProviderType.Npgsql ||
                    provider.ProviderType == ProviderType.VistaDb)
                {
                    msgService.ShowWarningDialog("Could not drop database.");
                    return false;
                }
                // Dropping the connected database is raised as an exception, so the catch below
                // shows it as an error and returns false.
                if (provider.CurrentDatabaseName.Equals(dbName))
                    throw new Exception("Could not drop currently connected database.");
                Cursor.Current = Cursors.WaitCursor;

                var ffSql = string.Format("DROP DATABASE {0}", dbName);
                provider.ExecuteCommand(ffSql);

                msgService.ShowInfoDialog("The database '" + dbName + "' has been successfully dropped.");
                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog("Failed to drop '" + dbName + "' database.", ex);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early refusal, so the wait cursor never stays
                // set.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
