/*
 * Gauge component with an empty body, marked with IComponentBorder.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class GaugeComponent : BaseDComponent, IComponentBorder
    {

        public GaugeComponent()
        {
        }

    }
}
