using Cymevio.Database.Data.Property;

namespace Cymevio.Database.Data.Property.Database
{
    /// <summary>
    /// Property container for one database, with its name and freely added groups.
    /// </summary>
    public class DatabasePropertyContainer : BasePropertyContainer
    {
        private string dbName = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        public DatabasePropertyContainer()
        {
        }

        public void AddItem(string key, object value)
        {
            // Dictionary.Add throws when the key already exists, so each group name can be added
            // once only.
            Items.Add(key, value);
        }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        public string DatabaseName
        {
            get
            {
                return dbName;
            }
            set
            {
                dbName = value;
            }
        }
    }
}
