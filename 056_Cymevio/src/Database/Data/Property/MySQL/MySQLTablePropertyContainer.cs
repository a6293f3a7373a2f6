/*
 * Holds one MySQL table data object, created with an empty name and null second argument, that
 * Init puts in Items under "General" before the constructor sets its name on that shared
 * reference.
 */
using Cymevio.Database.Provider.MySQL.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class MySQLTablePropertyContainer : BasePropertyContainer
    {
        private MySQLTableData tableInfo = new MySQLTableData(string.Empty, null);

        public MySQLTablePropertyContainer(string tableName)
        {
            this.Init();
            this.TableInfo.Name = tableName;
        }

        public void Init()
        {
            // Running this again throws ArgumentException on the duplicate "General" key.
            this.Items.Add("General", TableInfo);
        }

        [Property("General")]
        public MySQLTableData TableInfo
        {
            get { return tableInfo; }
            // A new value here is not reflected in Items.
            set { tableInfo = value; }
        }
    }
}
