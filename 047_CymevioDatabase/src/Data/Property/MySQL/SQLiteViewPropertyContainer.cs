/*
 * Exposes one SQLite view-data object as the "General" entry of Items, named from the constructor
 * argument.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class SQLiteViewPropertyContainer : BasePropertyContainer
    {
        private SQLiteViewData tableInfo = new SQLiteViewData(string.Empty);

        public SQLiteViewPropertyContainer(string tableName)
        {
            Init();
            ViewData.Name = tableName;
        }

        public void Init()
        {
            Items.Add("General", ViewData);
        }

        [Property("General")]
        public SQLiteViewData ViewData
        {
            get
            {
                return tableInfo;
            }
            // Setting a new object does not refresh Items, which still holds the one added by
            // Init.
            set
            {
                tableInfo = value;
            }
        }
    }
}
