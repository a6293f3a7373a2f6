namespace Cymevio.Database.Main.Data.Settings
{
    /// <summary>
    /// The SQL export options under the name the Database Master dialogs use.
    /// </summary>
    public class SqlExportOptions : Cymevio.Database.Data.Settings.SqlExportOptions
    {
    }
}
