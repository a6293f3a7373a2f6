/*
 * Creates a SQLite database by opening and closing a fresh SQLite provider, with sqlCmd used as
 * the connection argument rather than as SQL to execute.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database
{
    public class SQLiteDatabaseManager : DatabaseManager
    {
        public SQLiteDatabaseManager(DatabaseProvider provider, IMessageService ims)
            : base(provider, ims) { }

        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                DatabaseProvider dbProvider = ProviderFactory.CreateProvider(ProviderType.SQLite);
                // Nothing is executed here. Success means only that Connect returned without
                // throwing, after which the temporary provider is disconnected and disposed.
                dbProvider.Connect(sqlCmd);

                dbProvider.Disconnect();
                dbProvider.Dispose();

                msgService.ShowInfoDialog("Database was successfully created.");
                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex.Message );
            }

            return false;
        }
    }
}
