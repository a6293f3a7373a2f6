/*
 * Adds nothing to the inherited script export settings.
 */
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Logic.Export
{
    public class BackupExportSettings : ScriptExportSettings
    {
    }
}
