/*
 * Extends the database container with one PostgreSQL database-data object under the "General"
 * property group; the field stays null until the setter runs and is not placed in Items.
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
