/*
 * Exposes one SQLite table-data object, built with an empty name and a null provider, as the
 * "General" entry of Items.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.SQLite.Data;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class SQLiteTablePropertyContainer : BasePropertyContainer
    {

        private SQLiteTableData tableInfo = new SQLiteTableData(string.Empty, (DatabaseProvider)null);

        /// <summary>
        /// For example, new SQLiteTablePropertyContainer("users") leaves the object under
        /// Items["General"] named "users".
        /// </summary>
        public SQLiteTablePropertyContainer(string tableName)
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
        public SQLiteTableData TableInfo
        {
            get
            {
                return tableInfo;
            }
            set
            {
                tableInfo = value;
            }
        }
    }
}
