/*
 * Specialises DbObject as a diagram. Both constructors set DbObjectType, and the second one also
 * sets the name.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Data
{
    public class DbDiagram : DbObject
    {
        public DbDiagram()
        {
            this.DbObjectType = Cymevio.Database.Objects.DbObjectType.Diagram;
        }

        public DbDiagram(string name)
        {
            this.Name = name;
            this.DbObjectType = Cymevio.Database.Objects.DbObjectType.Diagram;
        }
    }
}
