/*
 * Holds one MySQL procedure data object that the constructor registers in Items under "General"
 * via Init, then names; the name shows through Items because both hold the same reference.
 */
using Cymevio.Database.Provider.MySQL.Data;


namespace Cymevio.Database.Data.Property.MySQL
{
    public class MySQLProcedurePropertyContainer : BasePropertyContainer
    {
        private MySQLProcedureData tableInfo = new MySQLProcedureData(string.Empty);

        public MySQLProcedurePropertyContainer(string procName)
        {
            this.Init();
            this.ProcedureInfo.Name = procName;
        }

        /// <summary>
        /// A second call throws ArgumentException, because the "General" key already exists.
        /// </summary>
        public void Init()
        {
            this.Items.Add("General", ProcedureInfo);
        }

        [Property("General")]
        public MySQLProcedureData ProcedureInfo
        {
            get { return tableInfo; }
            // Assigning a new object leaves Items pointing at the old one.
            set { tableInfo = value; }
        }
    }
}
