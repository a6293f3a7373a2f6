/*
 * Backup exports reuse every SqlExportOptions setting, adding no members.
 */
namespace Cymevio.Database.Data.Settings
{
    
    public class BackupExportSettings : SqlExportOptions
    {
   
    }
}
