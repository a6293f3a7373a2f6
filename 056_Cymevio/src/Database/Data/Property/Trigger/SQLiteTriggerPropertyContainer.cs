/*
 * Holds one SQLite trigger data object; Init stores it in Items under "General" before the
 * constructor sets its name, which Items reflects since both hold the same reference.
 */
using Cymevio.Database.Provider.SQLite.Data;


namespace Cymevio.Database.Data.Property.Trigger
{
    public class SQLiteTriggerPropertyContainer : BasePropertyContainer
    {
        private SQLiteTriggerData tableInfo = new SQLiteTriggerData(string.Empty);

        public SQLiteTriggerPropertyContainer(string tableName)
        {
            this.Init();
            this.TriggerData.Name = tableName;
        }

        public void Init()
        {
            // Throws ArgumentException if run twice.
            this.Items.Add("General", TriggerData);
        }

        [Property("General")]
        public SQLiteTriggerData TriggerData
        {
            get { return tableInfo; }
            // A replacement object is not copied into Items.
            set { tableInfo = value; }
        }
    }
}
