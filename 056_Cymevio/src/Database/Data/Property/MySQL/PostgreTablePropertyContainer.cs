/*
 * Holds one PostgreSQL table data object, built with an empty name and null second argument; Init
 * stores it in Items under "General" and the constructor then sets its name through the shared
 * reference.
 */
using Cymevio.Database.Provider.PostgreSQL.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class PostgreTablePropertyContainer : BasePropertyContainer
    {
        private PostgreSQLTableData tableInfo = new PostgreSQLTableData(string.Empty, null);

        public PostgreTablePropertyContainer(string tableName)
        {
            this.Init();
            this.TableInfo.Name = tableName;
        }

        public void Init()
        {
            // Calling this twice throws ArgumentException for the duplicate key.
            this.Items.Add("General", TableInfo);
        }

        [Property("General")]
        public PostgreSQLTableData TableInfo
        {
            get { return tableInfo; }
            // A replacement object is not copied into Items.
            set { tableInfo = value; }
        }
    }
}
