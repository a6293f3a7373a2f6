using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Core.Data.Base
{
    /// <summary>
    /// Bazova trida pri serializaci pro data
    /// </summary>
    [Serializable]
    public class BaseContainer
    {
        private Guid identity = Guid.Empty;

        /// <summary>
        /// Ochrana proti chybam v commitech
        /// </summary>
        public BaseContainer()
        {
            // Every instance gets a fresh identity, and XmlIgnore keeps it out of XML, so a loaded
            // object never keeps its saved value.
            this.Identity = Guid.NewGuid();
        }

        [XmlIgnore]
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
