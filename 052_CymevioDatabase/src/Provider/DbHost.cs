/*
 * Host object exposing its Database-type children as Databases.
 */
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider
{
    public class DbHost: DbObjectContainer
    {
        public DbObjectCollection<DbObject> Databases => this[DbObjectType.Database];
    }
}
