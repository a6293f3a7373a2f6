/*
 * Represents a named database package, marked serializable, which sets its name and tags its
 * object type as Package.
 */
namespace Cymevio.Database.Provider.Data
{
    using System;

    [Serializable]
    public class PackageData : DbBaseData
    {
        #region Constructors and Destructors

        public PackageData(string name)
            : base()
        {
            Name = name;
            DbObjectType = DbObjectType.Package;
        }
        #endregion
    }
}
