/*
 * Declares an empty settings class, unrelated to the settings base.
 */
namespace Cymevio.Database.Main.Data.Settings
{
    public class ImportSettings
    {
        public ImportSettings()
        {
        }
    }
}
