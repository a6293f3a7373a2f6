/*
 * Does not derive from the property containers and holds no state.
 */
namespace Cymevio.Database.Data.Property.Table.Index
{
    public class MySQLIndexPropertyContainer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MySQLIndexPropertyContainer()
        {
        }
    }
}
