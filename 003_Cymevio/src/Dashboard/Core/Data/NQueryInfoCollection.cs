/*
 * Typed collection of query definitions, with no members of its own.
 */
using Cymevio.Common.Collection;


namespace Cymevio.Dashboard.Core.Data
{
	public class NQueryInfoCollection : BaseCollection<NQueryInfo>
	{
	}
}
