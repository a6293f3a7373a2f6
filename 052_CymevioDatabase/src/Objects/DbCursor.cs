/*
 * Named DbObject whose constructor sets Name and DbObjectType.Cursor.
 */
using Cymevio.Common.Data;


namespace Cymevio.Database.Objects
{
    public class DbCursor : DbObject
    {
        public DbCursor(string name)
        {
            Name = name;
            DbObjectType = Cymevio.Database.Objects.DbObjectType.Cursor;
        }
    }
}
