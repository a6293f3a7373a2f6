/*
 * Component in the "RSta" module that carries a Url string, starting empty, which the Url property
 * simply reads and writes.
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class RComponent : BaseDComponent
    {
        public RComponent()
        {
            this.ModuleName = "RSta";
        }

        #region Data
        string url = string.Empty;
        #endregion

        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }

    }
}
