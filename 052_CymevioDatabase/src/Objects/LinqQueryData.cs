/*
 * Plain value naming a query and holding its command type and text.
 */
using Cymevio.Database.Objects.Linq;

namespace Cymevio.Database.Objects
{
	public struct LinqQueryData
	{
		public string QueryName;
		public QueryCommandType QueryType;
		public string Query;
	}
}
