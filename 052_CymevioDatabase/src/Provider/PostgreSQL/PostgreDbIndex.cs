/*
 * PostgreSQL form of DbIndex that holds private schema, table and tablespace names, each starting
 * as an empty string, and leaves all construction to the base class.
 */
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.PostgreSQL
{
    public class PostgreDbIndex : DbIndex
    {
        private string schemaname = string.Empty;
        private string tablename = string.Empty;
        private string tablespace = string.Empty;

        public PostgreDbIndex()
            : base()
        {
        }

        /// <summary>
        /// Passes schema, index name and provider unchanged to the base constructor.
        /// </summary>
        public PostgreDbIndex(string schema, string indexName, DatabaseProvider provider)
            : base(schema, indexName, provider)
        {

        }
    }
}
