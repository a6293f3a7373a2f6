/*
 * Holds one PostgreSQL view data object that Init registers in Items under "General" before the
 * constructor names it; Items sees the name as it holds the same object.
 */
using Cymevio.Database.Provider.PostgreSQL.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class PostgreViewPropertyContainer : BasePropertyContainer
    {
        private PostgreSQLViewData tableInfo = new PostgreSQLViewData(string.Empty);

        public PostgreViewPropertyContainer(string tableName)
        {
            this.Init();
            this.ViewData.Name = tableName;
        }

        public void Init()
        {
            // Throws ArgumentException if run a second time.
            this.Items.Add("General", ViewData);
        }

        [Property("General")]
        public PostgreSQLViewData ViewData
        {
            get { return tableInfo; }
            // Items keeps the earlier object after a new assignment.
            set { tableInfo = value; }
        }
    }
}
