/*
 * Drops a backed-up schema object by passing the backup item's name and object type to the
 * provider. The constructor keeps no state.
 */
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Core.Utilties;


namespace Cymevio.Database.Logic.Backup.Import
{
    public class BaseRestoreEngine
    {
        public BaseRestoreEngine(DatabaseProvider provider)
        {
        }

        public virtual void Drop(DatabaseProvider provider,DbBackupFile item)
        {
            provider.DropDbObject(item.Name, item.DbObjectType);
        }
    }
}
