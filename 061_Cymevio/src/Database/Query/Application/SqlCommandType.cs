namespace Cymevio.Database.Query.Application
{
    /// <summary>
    /// How the SQL engine runs a parsed statement: as a query, as a command, or as a saved snippet.
    /// </summary>
    public enum SqlCommandType
    {
        Select,
        NonSelect,
        Snippet
    }
}
