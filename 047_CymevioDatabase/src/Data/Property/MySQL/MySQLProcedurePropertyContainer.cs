/*
 * Exposes one MySQL procedure-data object as the "General" entry of Items, named from the
 * constructor argument.
 */
using Cymevio.Database.Provider.MySQL.Data;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class MySQLProcedurePropertyContainer : BasePropertyContainer
    {
        private MySQLProcedureData tableInfo = new MySQLProcedureData(string.Empty);

        public MySQLProcedurePropertyContainer(string procName)
        {
            // Items holds the same object, so setting Name after Init still shows in the entry;
            // calling Init again throws on the duplicate key.
            Init();
            ProcedureInfo.Name = procName;
        }

        public void Init()
        {
            Items.Add("General", ProcedureInfo);
        }

        [Property("General")]
        public MySQLProcedureData ProcedureInfo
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
