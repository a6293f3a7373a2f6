using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A message topic of a streaming source; its records are read like the rows of a table.
    /// </summary>
    public class DbTopic : DbSchemaObject
    {
        public DbTopic()
        {
            DbObjectType = DbObjectType.Topic;
        }

        public DbTopic(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            DbObjectType = DbObjectType.Topic;
        }

        public DataDocument SelectData(int maxCount)
        {
            return DbProvider.LoadData(this, DataViewStyle.Table, Schema, Name, string.Empty, 1, maxCount);
        }
    }
}
