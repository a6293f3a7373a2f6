/*
 * Query languages; Sql and LinQ alias SQL and LINQ, and the value 4 is unused.
 */
namespace Cymevio.Common.Framework.Query
{
    public enum QueryType
    {
        SQL = 0,
        JSON = 1,
        LINQ = 2,
        Query = 3,
        Sql = SQL,
        Script = 5,
        LinQ = LINQ
    }
}
