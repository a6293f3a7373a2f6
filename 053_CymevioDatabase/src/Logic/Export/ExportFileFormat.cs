namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Numbers differ from DataExportType (MSAccess is 0 here, 27 there), so a cast between them
    /// changes the name.
    /// </summary>
    public enum ExportFileFormat { MSAccess, SQLite, SQL, JQL, JSON, XML, None };
}
