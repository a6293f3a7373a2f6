/*
 * Typed collection of ParameterItem entries held by ParameterDComponent.Items.
 */
using Cymevio.Common.Collection;
using Cymevio.Dashboard.Core.Parameters;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public class ParameterCollection : BaseCollection<ParameterItem>
    {
        public ParameterCollection()
        {
        }
    }
}
