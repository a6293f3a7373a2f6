/*
 * Creates and drops whole databases through a DatabaseProvider and reports each outcome in a
 * message-service dialog. Creation builds a CREATE DATABASE statement and passes it to the
 * inherited BaseCreateDbObject. Dropping first refuses a fixed list of provider types and the
 * database the provider is connected to. Only then does it run DROP DATABASE under a wait cursor.
 */
using System;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using System.Windows.Forms;

namespace Cymevio.Database.Core.Db
{
    public class DatabaseManager : BaseDbObjectManager
    {
        /// <summary>
        /// Both methods below read the provider and msgService members that come from the base
        /// class, and Init is given both values here.
        /// </summary>
        public DatabaseManager(DatabaseProvider provider, IMessageService ims)
        {
            Init(provider, ims);
        }

        public override bool CreateDbObject(DatabaseProvider provider, string dbName)
        {
            // For dbName "sales" the statement is "CREATE DATABASE sales". The provider argument
            // is passed on, not the stored provider.
            return base.BaseCreateDbObject(provider, string.Format("CREATE DATABASE {0}", dbName));
        }

        public override bool DropDbObject(string dbName)
        {
            try
            {
                // These provider types get a warning and false, and no SQL is sent. Because this
                // return sits inside the try, it still passes through the finally.
                if (provider.ProviderType == ProviderType.SQLite ||
                    provider.ProviderType == ProviderType.Firebird ||
                    provider.ProviderType == ProviderType.Access ||
                    provider.ProviderType == ProviderType.Teradata ||
                    provider.ProviderType == ProviderType.SAPHANA ||
                    provider.ProviderType == ProviderType.ODBC ||
                    provider.ProviderType == ProviderType.MariaDB ||
                    provider.ProviderType == ProviderType.SQLServer ||
                    provider.ProviderType == ProviderType.BigQuery ||
                    provider.ProviderType == ProviderType.SQLAnywhere)
                {
                    msgService.ShowWarningDialog("Could not drop database.");
                    return false;
                }
                else if (provider.CurrentDatabaseName.Equals(dbName))
                {
                    // The exception is thrown rather than returned so that the catch below shows
                    // it as an error dialog and returns false.
                    throw new Exception("Could not drop currently connected database.");
                }
                
                // The finally resets the cursor on every exit, including the failure path.
                Cursor.Current = Cursors.WaitCursor;
                string sqlCmd = string.Format("DROP DATABASE {0}", dbName);
                provider.ExecuteNonQuery(sqlCmd);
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
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
