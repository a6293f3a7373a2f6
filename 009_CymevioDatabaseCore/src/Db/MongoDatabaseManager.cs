/*
 * Creates and drops MongoDB databases through MongoProvider calls instead of SQL text. Creation
 * wraps the name and the caller's MongoDatabaseSettings in a MongoDBase. The inherited
 * two-argument CreateDbObject still builds CREATE DATABASE. Both methods here turn any exception
 * into an error dialog and false, and neither shows a success dialog.
 */
using System;
using MongoDB.Driver;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Db
{
    public class MongoDatabaseManager : DatabaseManager
    {
        public MongoDatabaseManager(DatabaseProvider provider, IMessageService ims) : base(provider, ims)
        {
        }

        public bool CreateDbObject(DatabaseProvider provider, string dbName, MongoDatabaseSettings settings)
        {
            try
            {
                (provider as MongoProvider).CreateDatabase(new MongoDBase(provider, dbName)
                {
                    Settings = settings
                });

                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex);
                return false;
            }
        }

        /// <summary>
        /// The argument is handed unchanged to DropDatabase, and no statement is built from it.
        /// </summary>
        public override bool DropDbObject(string sqlCmd)
        {
            try
            {
                (provider as MongoProvider).DropDatabase(sqlCmd);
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
