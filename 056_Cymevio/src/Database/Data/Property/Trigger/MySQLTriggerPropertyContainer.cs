/*
 * Holds one MySQL trigger data object exposed as ViewData; Init registers it in Items under
 * "General" and the constructor then names it through that same shared reference.
 */
using Cymevio.Database.Provider.MySQL.Data;


namespace Cymevio.Database.Data.Property.Trigger
{
    public class MySQLTriggerPropertyContainer : BasePropertyContainer
    {
        private MySQLTriggerData tableInfo = new MySQLTriggerData(string.Empty);

        public MySQLTriggerPropertyContainer(string tableName)
        {
            this.Init();
            this.ViewData.Name = tableName;
        }

        public void Init()
        {
            // A second call throws ArgumentException on the duplicate "General" key.
            this.Items.Add("General", ViewData);
        }

        [Property("General")]
        public MySQLTriggerData ViewData
        {
            get { return tableInfo; }
            // Assigning a new object leaves Items pointing at the old one.
            set { tableInfo = value; }
        }
    }
}
