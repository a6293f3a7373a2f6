/*
 * Holds one MySQL view data object; the constructor first registers it in Items under "General"
 * through Init, then names it, and the name is visible through Items since both share the object.
 */
using Cymevio.Database.Provider.MySQL.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class MySQLViewPropertyContainer : BasePropertyContainer
    {
        private MySQLViewData tableInfo = new MySQLViewData(string.Empty);

        public MySQLViewPropertyContainer(string tableName)
        {
            this.Init();
            this.ViewData.Name = tableName;
        }

        public void Init()
        {
            // Throws ArgumentException if called twice, as the key is already taken.
            this.Items.Add("General", ViewData);
        }

        [Property("General")]
        public MySQLViewData ViewData
        {
            get { return tableInfo; }
            set { tableInfo = value; }
        }
    }
}
