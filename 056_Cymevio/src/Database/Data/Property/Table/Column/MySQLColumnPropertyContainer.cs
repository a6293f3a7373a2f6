/*
 * MySQL column container subtype with nothing beyond an empty constructor.
 */
namespace Cymevio.Database.Data.Property.Table.Column
{
    public class MySQLColumnPropertyContainer : ColumnPropertyContainer
    {
        public MySQLColumnPropertyContainer()
        {
        }
    }
}
