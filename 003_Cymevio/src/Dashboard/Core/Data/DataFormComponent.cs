/*
 * Dashboard component whose constructor only sets the module name to "Forms".
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;
    
    [Serializable]
    public class DataFormComponent : BaseDComponent
    {
        public DataFormComponent()
        {
            this.ModuleName = "Forms";
        }
    }
}
