/*
 * Typed collection of dashboard items, serialized as NDashboard.Items.
 */
using Cymevio.Common.Collection;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public class ComponentCollection : BaseCollection<BaseDComponent>
    {
        public ComponentCollection()
        { }
    }
}
