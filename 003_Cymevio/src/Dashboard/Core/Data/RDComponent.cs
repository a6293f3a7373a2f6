/*
 * Component whose constructor only sets the module name to "RSta".
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;

    [Serializable]
    public class RDComponent : BaseDComponent
    {
        public RDComponent()
        {
            this.ModuleName = "RSta";
        }
    }
}
