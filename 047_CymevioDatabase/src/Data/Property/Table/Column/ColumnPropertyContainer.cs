/*
 * Derives from the base property container without extra members; Items starts empty and
 * ContainerName is an empty string.
 */
namespace Cymevio.Database.Data.Property.Table.Column
{
    public class ColumnPropertyContainer: BasePropertyContainer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnPropertyContainer()
        {
        }
    }
}
