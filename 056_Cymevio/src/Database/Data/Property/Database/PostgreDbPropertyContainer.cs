/*
 * Database property container holding one PostgreSQL database data object tagged for the General
 * group; it is null until assigned and is not added to Items.
 */
using Cymevio.Database.Provider.PostgreSQL.Data;


namespace Cymevio.Database.Data.Property.Database
{
    public class PostgreDbPropertyContainer : DatabasePropertyContainer
    {
        private PostgreSQLDatabaseData databaseInfo;

        public PostgreDbPropertyContainer()
        {
        }

        [Property("General")]
        public PostgreSQLDatabaseData DatabaseInfo
        {
            get { return databaseInfo; }
            set { databaseInfo = value; }
        }
    }
}
