/*
 * Exposes one MySQL view-data object as the "General" entry of Items, naming it from the
 * constructor argument.
 */
using Cymevio.Database.Provider.MySQL.Data;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class MySQLViewPropertyContainer : BasePropertyContainer
    {
        private MySQLViewData tableInfo = new MySQLViewData(string.Empty);

        public MySQLViewPropertyContainer(string tableName)
        {
            // The entry and the property share one object, so the later Name assignment is seen
            // through Items too.
            Init();
            ViewData.Name = tableName;
        }

        public void Init()
        {
            Items.Add("General", ViewData);
        }

        [Property("General")]
        public MySQLViewData ViewData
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
