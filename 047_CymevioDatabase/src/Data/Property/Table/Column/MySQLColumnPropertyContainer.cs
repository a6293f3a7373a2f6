/*
 * Specialises the column container without adding members, so it inherits the empty Items
 * dictionary and name.
 */
namespace Cymevio.Database.Data.Property.Table.Column
{
    public class MySQLColumnPropertyContainer : ColumnPropertyContainer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MySQLColumnPropertyContainer()
        {
        }
    }
}
