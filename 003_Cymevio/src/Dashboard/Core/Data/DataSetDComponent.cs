/*
 * Dataset component with an empty title, the "DataSets" module, transforms enabled, and a flag for
 * passing the selected row as a parameter.
 */
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    public class DataSetDComponent : BaseDComponent
    {
        public DataSetDComponent()
        {
            this.Title = "";
            this.ModuleName = "DataSets";
            this.CanTransform = true;
        }

        public bool SelectedRowAsParamter { get; set; }

    }
}
