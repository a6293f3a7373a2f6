/*
 * Derives from the shared settings base and adds no members.
 */
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Main.Data.Settings
{
    public class CsvImportSettings : BaseSettings
    {
        public CsvImportSettings()
        {
        }
    }
}
