/*
 * Typed collection of parameter items, with no members of its own.
 */
using Cymevio.Common.Collection;
using Cymevio.Dashboard.Core.Parameters;

namespace Cymevio.Dashboard.Core.Data
{
	public class ParameterCollection : BaseCollection<ParameterItem>
	{
	}
}
