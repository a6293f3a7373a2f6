/*
 * SQLite storage types, with Variant as the zero default.
 */
namespace Cymevio.Database.Objects.SQLite{
    public enum SQLiteDataType
    {
        Variant = 0,
        Integer = 1,
        Text = 2,
        Real = 3,
        Blob = 4,
        DateTime = 5,
    }
}
