/*
 * Query languages, where SQL, JQL and PQL are aliases of Sql, Jql and Pivot.
 */
namespace Cymevio.Database.Provider.Query{
    public enum NQueryLanguage
    {
        Sql = 0,
        Jql = 1,
        Pivot = 2,
        ArangoDb = 3,
        SQL = Sql, JQL = Jql, PQL = Pivot
    }
}
