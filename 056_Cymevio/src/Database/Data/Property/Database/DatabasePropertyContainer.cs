/*
 * Extends the base property container with a database name and an AddItem helper that writes
 * straight into the inherited Items dictionary.
 */
using Cymevio.Database.Provider.Data;


namespace Cymevio.Database.Data.Property.Database
{
    public class DatabasePropertyContainer : BasePropertyContainer
    {
        private string dbName = string.Empty;

        public DatabasePropertyContainer()
        {

        }

        public void AddItem(string key, object value) 
        {
            // Throws ArgumentException if the key is already present, as Dictionary.Add does.
            this.Items.Add(key, value);
        }

        public string DatabaseName
        {
            get { return dbName; }
            set { dbName = value; }
        }
    }
}
