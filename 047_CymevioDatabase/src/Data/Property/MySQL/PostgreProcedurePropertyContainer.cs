/*
 * Exposes one PostgreSQL procedure-data object as the "General" entry of Items, named from the
 * constructor argument.
 */
using Cymevio.Database.Provider.PostgreSQL.Data;

namespace Cymevio.Database.Data.Property.MySQL
{
    public class PostgreProcedurePropertyContainer : BasePropertyContainer
    {
        private PostgreSQLProcedureData tableInfo = new PostgreSQLProcedureData(string.Empty);

        public PostgreProcedurePropertyContainer(string tableName)
        {
            Init();
            ProcedureInfo.Name = tableName;
        }

        /// <summary>
        /// Uses Dictionary.Add, so it can run only once per instance; a second call throws
        /// ArgumentException for the existing "General" key.
        /// </summary>
        public void Init()
        {
            Items.Add("General", ProcedureInfo);
        }

        [Property("General")]
        public PostgreSQLProcedureData ProcedureInfo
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
