/*
 * Wraps a connection collection for XML serialization; the field starts as an empty collection,
 * and the setter replaces it wholesale.
 */
using System;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Data.Project
{
    [Serializable()]
    public class ConnectionContainer
    {
        /// <summary>
        /// Tells the serializer to write the items as ConnectionData elements.
        /// </summary>
        [XmlElement(Type = typeof(Cymevio.Database.Provider.ConnectionData))]
        public ConnectionCollection Connections
        {
            get
            {
                return this.connections2;
            }
            set
            {
                this.connections2 = value;
            }
        }

        private ConnectionCollection connections2 = new ConnectionCollection();
    }
}
