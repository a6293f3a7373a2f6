/*
 * Component that holds a Type in CompType, which XML serialization skips, and a separately stored
 * type name in CompTypeName, which is serialized. Setting one never updates the other.
 */
using System;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class NComponent : BaseDComponent
    {
        public NComponent()
        {
        }

        #region Data
        System.Type _ComponentType;
        string _ComponentTypeAsString;
        #endregion

        #region Properties

        [XmlIgnore]
        public Type CompType
        {
            get { return this._ComponentType; }
            set { this._ComponentType = value; }
        }

        public string CompTypeName
        {
            get { return this._ComponentTypeAsString; }
            set { this._ComponentTypeAsString = value; }
        }

        #endregion

    }
}
