/*
 * Gives each instance a fresh Guid from its constructor.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data
{
    [Serializable()]
    public class BaseContainer
    {
        private Guid identity = Guid.Empty;

        public BaseContainer()
        {
            Identity = Guid.NewGuid();
        }

        /// <summary>
        /// XmlIgnore keeps Identity out of XML output, so a deserialized container keeps the new
        /// Guid its constructor made.
        /// </summary>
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
