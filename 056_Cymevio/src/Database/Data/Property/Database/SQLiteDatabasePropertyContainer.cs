/*
 * Database property container holding one SQLite database data object tagged for the General
 * group; it is null until assigned and is not added to Items.
 */
using Cymevio.Database.Provider.SQLite.Data;


namespace Cymevio.Database.Data.Property.Database
{
    public class SQLiteDatabasePropertyContainer : DatabasePropertyContainer
    {
        private SQLiteDatabaseData databaseInfo;

        public SQLiteDatabasePropertyContainer()
        {
        }

        [Property("General")]
        public SQLiteDatabaseData DatabaseInfo
        {
            get { return databaseInfo; }
            set { databaseInfo = value; }
        }
    }
}
