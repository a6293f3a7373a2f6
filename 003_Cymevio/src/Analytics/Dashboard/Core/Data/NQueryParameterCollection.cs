/*
 * Typed collection of NQueryParameter pairs with no added behavior.
 */
using Cymevio.Common.Collection;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public class NQueryParameterCollection : BaseCollection<NQueryParameter>
    {
        public NQueryParameterCollection()
        { }
    }
}
