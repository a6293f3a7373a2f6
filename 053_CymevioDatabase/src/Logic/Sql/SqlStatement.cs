/*
 * The four SQL statement kinds, Select through Update, valued 0 to 3.
 */
namespace Cymevio.Database.Logic.Sql
{
    public enum SqlStatement
    {
        Select,
        Insert,
        Delete,
        Update
    }
}
