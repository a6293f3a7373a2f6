/*
 * Removes one backed-up database object by handing its name and object type to the provider;
 * subclasses may override how the drop is done.
 */
#region

using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

#endregion

namespace Cymevio.Database.Logic.Backup.Import
{
    public class BaseRestoreEngine
    {
        public BaseRestoreEngine(DatabaseProvider provider)
        {
        }

        public virtual void Drop(DatabaseProvider provider, DbBackupFile item)
        {
            provider.DropDbObject(item.Name, item.DbObjectType);
        }
    }
}
