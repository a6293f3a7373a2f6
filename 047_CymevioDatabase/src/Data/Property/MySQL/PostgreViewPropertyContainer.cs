/*
 * Exposes one view-data object as the "General" entry of Items, giving it the name passed to the
 * constructor.
 */
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class PostgreViewPropertyContainer : BasePropertyContainer
    {
        private ViewData tableInfo = new ViewData(string.Empty);

        public PostgreViewPropertyContainer(string tableName)
        {
            Init();
            // Runs after Init, yet the entry shows this name because both refer to the same
            // object.
            ViewData.Name = tableName;
        }

        public void Init()
        {
            Items.Add("General", ViewData);
        }

        [Property("General")]
        public ViewData ViewData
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
