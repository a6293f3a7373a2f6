/*
 * Typed collection of TextDComponent items built on BaseCollection.
 */
namespace Cymevio.Dashboard.Core.Data
{
    using Cymevio.Common.Collection;
    public class TextItemCollection : BaseCollection<TextDComponent>
    {
        public TextItemCollection()
        {
        }
    }

}
