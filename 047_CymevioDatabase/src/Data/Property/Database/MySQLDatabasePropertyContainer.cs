/*
 * Extends the database container with one MySQL database-data object tagged with the "General"
 * property group; the object starts null and is never added to Items.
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
            get
            {
                return databaseInfo;
            }
            set
            {
                databaseInfo = value;
            }
        }
    }
}
