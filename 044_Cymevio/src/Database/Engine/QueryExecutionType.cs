namespace Cymevio.Database.Engine
{
    /// <summary>
    /// The perform an execute statement
    /// </summary>
    public enum QueryExecutionType
    : int
    {
        /// <summary>
        /// InMemory is 0, so an unset value means in-memory execution.
        /// </summary>
        InMemory = 0,
        InMemoryAndOnServer,
        OnServer,
    }
}
