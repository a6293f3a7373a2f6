/*
 * Exposes one MySQL table-data object, built with an empty name and a null provider, as the
 * "General" entry of Items.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.MySQL.Data;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class MySQLTablePropertyContainer : BasePropertyContainer
    {

        private MySQLTableData tableInfo = new MySQLTableData(string.Empty, (DatabaseProvider)null);

        public MySQLTablePropertyContainer(string tableName)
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
        public MySQLTableData TableInfo
        {
            get
            {
                return tableInfo;
            }
            // Assigning a new object here leaves the "General" entry in Items pointing at the
            // previous one.
            set
            {
                tableInfo = value;
            }
        }
    }
}
