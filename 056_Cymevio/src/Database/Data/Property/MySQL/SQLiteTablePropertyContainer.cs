/*
 * Holds one SQLite table data object, created with an empty name and null second argument; Init
 * stores it in Items under "General", then the constructor names it through the shared reference.
 */
using Cymevio.Database.Provider.SQLite.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class SQLiteTablePropertyContainer : BasePropertyContainer
    {
        private SQLiteTableData tableInfo = new SQLiteTableData(string.Empty, null);

        public SQLiteTablePropertyContainer(string tableName)
        {
            this.Init();
            this.TableInfo.Name = tableName;
        }

        public void Init()
        {
            // A second call throws ArgumentException on the existing "General" key.
            this.Items.Add("General", TableInfo);
        }

        [Property("General")]
        public SQLiteTableData TableInfo
        {
            get { return tableInfo; }
            // Assigning a new object does not update the Items entry.
            set { tableInfo = value; }
        }
    }
}
