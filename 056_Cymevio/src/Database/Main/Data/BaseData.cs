using System;
using System.Linq;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Xml.Serialization;


namespace Cymevio.Database.Main.Data
{
    /// <summary>
    /// This class exposes common variables and methods of most data structures
    /// </summary>
    [Serializable()]
    public class BaseData
    {
        /// <summary>
        /// Exposes the internal identity store, was generalised from individual classes.
        /// </summary>
        private Guid identity = Guid.Empty;

        /// <summary>
        /// Default class constructor
        /// </summary>
        public BaseData()
        {
            // Each new instance gets a fresh identity, so two objects built separately never share
            // one unless Identity is set afterwards.
            this.Identity = Guid.NewGuid();
        }

        /// <summary>
        /// Gets or sets the identity of the class.
        /// (Mostly this is the Identity column inside the database).
        /// </summary>
        [Browsable(false)]
        [Category("General")]
        public Guid Identity
        {
            // Guid is a value type, so callers always receive a copy and cannot change the stored
            // identity through it.
            get { return this.identity; }
            set { this.identity = value; }
        }
    }
}
