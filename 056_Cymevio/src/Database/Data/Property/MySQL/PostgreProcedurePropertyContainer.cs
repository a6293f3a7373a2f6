/*
 * Holds one PostgreSQL procedure data object; Init registers it in Items under "General" and the
 * constructor then names it, a change seen through Items because the dictionary holds the same
 * reference.
 */
using Cymevio.Database.Provider.PostgreSQL.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class PostgreProcedurePropertyContainer : BasePropertyContainer
    {
        private PostgreSQLProcedureData tableInfo = new PostgreSQLProcedureData(string.Empty);

        public PostgreProcedurePropertyContainer(string tableName)
        {
            this.Init();
            this.ProcedureInfo.Name = tableName;
        }

        public void Init()
        {
            // A repeat call throws ArgumentException on the existing "General" key.
            this.Items.Add("General", ProcedureInfo);
        }

        [Property("General")]
        public PostgreSQLProcedureData ProcedureInfo
        {
            get { return tableInfo; }
            // Setting a new object here leaves the Items entry on the old object.
            set { tableInfo = value; }
        }
    }
}
