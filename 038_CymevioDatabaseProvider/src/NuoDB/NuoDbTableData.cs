/*
 * Table data for the NuoDB provider, adding a settable integer Id to the inherited table data.
 */
namespace Cymevio.Database.Provider.NuoDB
{
    [System.Serializable]
    public class NuoDbTableData : Cymevio.Database.Provider.Data.Database.TableData
    {
        /// <summary>
        /// Neither constructor assigns this, so Id reads -1 until set.
        /// </summary>
        private int id = -1;

        public NuoDbTableData()
        { }

        public NuoDbTableData(string tableName, DatabaseProvider provider)
            : base(tableName, provider)
        { }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
    }
}
