/*
 * Declares a backup engine class that has only a parameterless constructor.
 */
namespace Cymevio.Database.Logic.Backup
{
   public class MySQLBackupEngine
    {
        public MySQLBackupEngine()
        {
        }
    }
}
