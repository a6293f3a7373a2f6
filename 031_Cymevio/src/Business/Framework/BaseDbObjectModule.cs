/*
 * Base for modules that list database objects of the module's DbObjectType, taken from a given
 * parent container or else the connection's current database. The constructor turns ProjectStorage
 * off.
 */
using Cymevio.Business.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Summary description for BaseDbObjectModule.
    /// </summary>
    public class BaseDbObjectModule : BaseModule, IModuleItemProvider
    {
        #region Constructors
        public BaseDbObjectModule()
        {
            ProjectStorage = false;
        }

        #endregion

        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parentobj, string folder)
        {
            // With no connection or provider there is nothing to query, so callers get an empty
            // collection rather than null.
            if (Connection == null || Connection.DbProvider == null)
                return new DbObjectCollection<DbObject>();

            DbObjectContainer container = parentobj == null ? Connection?.DbProvider.CurrentDatabase : parentobj;
            // No category filter is passed, so only DbObjectType narrows the result.
            return container.GetObjects((DbObjectCategory)null, DbObjectType, container, refresh);
        }
    }
}
