/*
 * Derives from the base property container, adding no fields or methods.
 */
namespace Cymevio.Database.Data.Property.Table.Index
{
    public class IndexPropertyContainer : BasePropertyContainer
    {
        public IndexPropertyContainer()
        {
        }
    }
}
