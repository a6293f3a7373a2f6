/*
 * Pivot table component that defaults to the title "CrossTable1", the "OLAP" module and transforms
 * enabled.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class PivotTableDComponent : BaseDComponent
    {

        public PivotTableDComponent()
        {
            this.Title = "CrossTable1";
            this.ModuleName = "OLAP";
            this.CanTransform = true;
            
        }

    }
}
