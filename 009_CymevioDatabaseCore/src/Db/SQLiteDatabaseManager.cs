/*
 * Creates a SQLite database by connecting a fresh SQLite provider with the given string and
 * closing it again, instead of sending CREATE DATABASE SQL.
 */
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Db
{
    public class SQLiteDatabaseManager : DatabaseManager
    {
        public SQLiteDatabaseManager(DatabaseProvider provider, IMessageService ims)
            : base(provider, ims)
        {
        }

        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                // A new provider is built here, so neither the provider argument nor the connected
                // provider is touched.
                DatabaseProvider dbProvider = ProviderFactory.CreateProvider(ProviderType.SQLite);

                // Success means only that Connect and Disconnect raised no exception. On failure
                // the dialog shows just the exception message.
                dbProvider.Connect(sqlCmd);
                dbProvider.Disconnect();
                dbProvider.Dispose();

                msgService.ShowInfoDialog("Database was successfully created.");
                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex.Message);
            }
            // Returns false when the database could not be created.
            return false;
        }
    }
}
