using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data
{
    /// <summary>
    /// Generic container class
    /// </summary>
    [Serializable]
    public class BaseContainer
    {
        /// <summary>
        /// Replaced in the constructor, so Guid.Empty is only seen if it is assigned back
        /// explicitly.
        /// </summary>
        private Guid identity = Guid.Empty;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseContainer()
        {
            // A fresh identity per instance; it is marked XmlIgnore, so a deserialized container
            // gets a new one rather than the saved value.
            this.Identity = Guid.NewGuid();
        }


        /// <summary>
        /// Gets or sets the identity.
        /// </summary>
        /// <value>The identity.</value>
        [XmlIgnore]
        public Guid Identity
        {
            get { return identity; }
            set { identity = value; }
        }
    }
}
