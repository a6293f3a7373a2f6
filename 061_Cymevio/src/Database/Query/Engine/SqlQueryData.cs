using Cymevio.Database.Query.Application;

namespace Cymevio.Database.Query.Engine
{
    /// <summary>
    /// One statement of a parsed script, with how it is to be run.
    /// </summary>
    public class SqlQueryData
    {
        public string Query { get; set; }

        public string QueryName { get; set; }

        public SqlCommandType QueryType { get; set; }
    }
}
