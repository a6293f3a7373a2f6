/*
 * Options class with no members beyond an empty constructor.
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
