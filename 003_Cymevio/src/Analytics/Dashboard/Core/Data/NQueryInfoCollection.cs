/*
 * Typed collection of NQueryInfo entries, used as each dashboard item's query list.
 */
using Cymevio.Common.Collection;
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public class NQueryInfoCollection : BaseCollection<NQueryInfo>
    {
        public NQueryInfoCollection()
        { }
    }

}
