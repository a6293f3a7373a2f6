/*
 * Gives every data item a Guid identity, generated anew by the constructor.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data
{
    /// <summary>
    /// Base structure for all data items
    /// </summary>
    [Serializable()]
    public class BaseData
    {
        private Guid identity = Guid.Empty;

        public BaseData()
        {
            Identity = Guid.NewGuid();
        }

        /// <summary>
        /// Without XmlIgnore, XmlSerializer writes Identity and restores it on load, replacing the
        /// constructor's Guid; Browsable(false) hides it from property views.
        /// </summary>
        [Browsable(false), Category("General")]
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
