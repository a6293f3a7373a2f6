/*
 * Web component whose constructor sets the module name to "Web".
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;

    [Serializable]
    public class UriDComponent : WebDComponent
    {
        public UriDComponent()
        {
            this.ModuleName = "Web";
        }
    }
}
