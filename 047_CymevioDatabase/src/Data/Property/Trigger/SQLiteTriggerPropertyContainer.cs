/*
 * Exposes one SQLite trigger-data object as the "General" entry of Items and gives it the name
 * passed to the constructor.
 */
using Cymevio.Database.Provider.SQLite.Data;

namespace Cymevio.Database.Data.Property.Trigger
{
    public class SQLiteTriggerPropertyContainer : BasePropertyContainer
    {
        private SQLiteTriggerData tableInfo = new SQLiteTriggerData(string.Empty);


        public SQLiteTriggerPropertyContainer(string tableName)
        {
            Init();
            TriggerData.Name = tableName;
        }

        // Methods
        public void Init()
        {
            Items.Add("General", TriggerData);
        }


        [Property("General")]
        public SQLiteTriggerData TriggerData
        {
            get
            {
                return tableInfo;
            }
            // Replacing the object here leaves Items holding the one registered by Init.
            set
            {
                tableInfo = value;
            }
        }
    }
}
