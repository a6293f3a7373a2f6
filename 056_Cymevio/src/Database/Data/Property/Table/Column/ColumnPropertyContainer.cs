/*
 * Property container subtype for columns that adds no members of its own.
 */
namespace Cymevio.Database.Data.Property.Table.Column
{
    public class ColumnPropertyContainer : BasePropertyContainer
    {
        public ColumnPropertyContainer()
        {
        }
    }
}
