/*
 * Typed collection of query parameters, with no members of its own.
 */
using Cymevio.Common.Collection;


namespace Cymevio.Dashboard.Core.Data
{
	public class NQueryParameterCollection : BaseCollection<NQueryParameter>
	{
	}
}
