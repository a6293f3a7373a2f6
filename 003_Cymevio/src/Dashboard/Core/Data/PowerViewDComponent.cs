/*
 * Component that defaults to the title "MyTitle", the "PowerViews" module and transforms enabled.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class PowerViewDComponent : BaseDComponent
    {

        public PowerViewDComponent()
        {
            this.Title = "MyTitle";
            this.ModuleName = "PowerViews";
            this.CanTransform = true;
        }

    }
}
