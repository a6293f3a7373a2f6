using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cymevio.Database.Core.Data.Base
{
    /// <summary>
    /// Bazova trida pri serializaci pro data
    /// </summary>
    [Serializable]
    public class BaseData
    {
        private Guid identity = Guid.Empty;

        /// <summary>
        /// Ochrana proti chybam v commitech
        /// </summary>
        public BaseData()
        {
            // A new Guid is generated here, and when deserializing, the serialized Identity then
            // overwrites it, so saved ids survive reloading.
            this.Identity = Guid.NewGuid();
        }

        /// <summary>
        /// Unikatni id
        /// </summary>
        [Category("General"), Browsable(false)]
        public Guid Identity
        {
            get
            {
                return identity;
            }
            set
            {
                identity = value;
            }
        }
    }
}
