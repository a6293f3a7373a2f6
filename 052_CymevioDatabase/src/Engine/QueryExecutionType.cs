/*
 * Ways a query can be executed: in memory, on the server, through LINQ or hierarchically.
 */
namespace Cymevio.Database.Engine
{
	public enum QueryExecutionType
	{
		InMemory,
		InMemoryAndOnServer,
		OnServer,
        InMemoryLinq, Linq, Hierarchical
    }
}
