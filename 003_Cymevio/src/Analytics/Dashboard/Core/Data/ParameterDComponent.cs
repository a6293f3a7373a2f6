/*
 * Dashboard item holding a collection of parameter entries, which starts empty and can be replaced
 * whole through Items.
 */
using Cymevio.Common.Collection;
using System;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class ParameterDComponent : BaseDComponent
    {
        ParameterCollection items = new ParameterCollection();

        public ParameterDComponent()
        {
        }

        public ParameterCollection      Items
        {
            get { return items; }
            set { items = value; }
        }
    }
}
