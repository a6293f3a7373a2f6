/*
 * Exposes one PostgreSQL table-data object, created with an empty name and a null provider, as the
 * "General" entry of Items.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.PostgreSQL.Data;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class PostgreTablePropertyContainer : BasePropertyContainer
    {

        private PostgreSQLTableData tableInfo = new PostgreSQLTableData(string.Empty, (DatabaseProvider)null);

        public PostgreTablePropertyContainer(string tableName)
        {
            Init();
            TableInfo.Name = tableName;
        }

        // Methods
        public void Init()
        {
            Items.Add("General", TableInfo);
        }

        [Property("General")]
        public PostgreSQLTableData TableInfo
        {
            get
            {
                return tableInfo;
            }
            // A replacement object is not written back to Items, so the dictionary keeps the
            // object that Init registered.
            set
            {
                tableInfo = value;
            }
        }
    }
}
