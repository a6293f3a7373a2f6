/*
 * Adds PostgreSQL index details to the general index data: schema name, table name, tablespace and
 * definition text. Each detail is a string field that starts empty and is exposed through a
 * property grouped under Common and marked read-only for property grids. The named constructor
 * passes the index name to the base class.
 */
using System.ComponentModel;
namespace Cymevio.Database.Provider.PostgreSQL.Data
{
    public class PostgreSQLIndexData : Cymevio.Database.Provider.Data.IndexData
    {
        private string schemaname = string.Empty;
        private string tablename = string.Empty;
        private string tablespace = string.Empty;
        private string indexdef = string.Empty;
        public PostgreSQLIndexData() { }

        public PostgreSQLIndexData(string indexName)
            : base(indexName) { }

        [Category("Common"), ReadOnly(true)]
        public string SchemaName
        {
            get { return schemaname; }
            set { schemaname = value; }
        }

        [Category("Common"), ReadOnly(true)]
        public string Tablename
        {
            get { return tablename; }
            set { tablename = value; }
        }

        [Category("Common"), ReadOnly(true)]
        public string TableSpace
        {
            get { return tablespace; }
            set { tablespace = value; }
        }

        [Category("Common"), ReadOnly(true)]
        public string Definition
        {
            get { return indexdef; }
            set { indexdef = value; }
        }
    }
}
