/*
 * Replaces database creation and dropping with calls on a MongoProvider instead of SQL text. The
 * sqlCmd arguments carry the database name, and any failure is shown as an error dialog with false
 * returned.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database
{
    public class MongoDatabaseManager : DatabaseManager
    {
        public MongoDatabaseManager(DatabaseProvider provider, IMessageService ims) : base(provider, ims)
        {
        }


        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                // The as cast gives null for any other provider, so the next call throws and ends
                // in the catch below.
                var mongoProvider = provider as MongoProvider;
                var databaseData = new Provider.Data.Database.DatabaseData(sqlCmd);
                mongoProvider.CreateDatabase(databaseData);
                // Unlike the base class, success shows no dialog.
                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex);
                return false;
            }
        }

        public override bool DropDbObject(string sqlCmd)
        {
            try
            {
                var mongoProvider = provider as MongoProvider;
                mongoProvider.DropDatabase(sqlCmd);
                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex);
                return false;
            }
        }
    }
}
