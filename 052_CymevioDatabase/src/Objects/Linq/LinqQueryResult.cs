/*
 * Plain value holding a query result object with its message and query text.
 */
namespace Cymevio.Database.Objects.Linq
{
	public struct LinqQueryResult
	{
		public object Result;
		public string Message;
		public string Query;
	}
}
