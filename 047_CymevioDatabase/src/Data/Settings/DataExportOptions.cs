/*
 * Declares an empty options class with only a parameterless constructor.
 */
namespace Cymevio.Database.Data.Settings
{
    public class DataExportOptions
    {
        public DataExportOptions()
        {
        }
    }
}
