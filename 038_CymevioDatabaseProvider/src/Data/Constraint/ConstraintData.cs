/*
 * Represents a named database constraint, tagging its object type as Constraint.
 */
namespace Cymevio.Database.Provider.Data.Constraint
{
    public class ConstraintData : DbBaseData
    {
        public ConstraintData(string name)
            : base()
        {
            Name = name;
            DbObjectType = DbObjectType.Constraint;
        }
    }
}
