/*
 * Extends the database container with one SQLite database-data object tagged "General"; it adds
 * nothing to Items, and the object is null until assigned.
 */
using Cymevio.Database.Provider;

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
