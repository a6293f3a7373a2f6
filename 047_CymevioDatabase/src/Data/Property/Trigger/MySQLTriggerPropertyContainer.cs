/*
 * Exposes one MySQL trigger-data object through ViewData and registers it as the "General" entry
 * of Items, named from the constructor argument.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.MySQL.Data;

namespace Cymevio.Database.Data.Property.Trigger
{
    public class MySQLTriggerPropertyContainer : BasePropertyContainer
    {

        private MySQLTriggerData tableInfo = new MySQLTriggerData(string.Empty);


        public MySQLTriggerPropertyContainer(string tableName)
        {
            Init();
            ViewData.Name = tableName;
        }

        public void Init()
        {
            // Adds the same object that ViewData returns; a second call throws ArgumentException
            // because "General" is already a key.
            Items.Add("General", ViewData);
        }


        [Property("General")]
        public MySQLTriggerData ViewData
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
