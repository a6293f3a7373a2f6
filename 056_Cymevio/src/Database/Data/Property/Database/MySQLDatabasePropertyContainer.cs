/*
 * Database property container holding one MySQL database data object tagged for the General group;
 * it stays null until assigned and is never placed in Items.
 */
using Cymevio.Database.Provider.MySQL.Data;


namespace Cymevio.Database.Data.Property.Database
{
    public class MySQLDatabasePropertyContainer : DatabasePropertyContainer
    {
        private MySQLDatabaseData databaseInfo;
        
        public MySQLDatabasePropertyContainer()
        {
        }

        [Property("General")]
        public MySQLDatabaseData DatabaseInfo
        {
            get { return databaseInfo; }
            set { databaseInfo = value; }
        }
    }
}
