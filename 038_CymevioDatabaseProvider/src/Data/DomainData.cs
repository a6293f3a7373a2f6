/*
 * Represents a named database domain, calling the base constructor and tagging its object type as
 * Domain.
 */
namespace Cymevio.Database.Provider.Data
{
    public class DomainData : DbBaseData
    {
        #region Constructors and Destructors

        public DomainData(string name)
            : base()
        {
            Name = name;
            DbObjectType = DbObjectType.Domain;
        }
        #endregion
    }
}
