/*
 * Group markers for search conditions; None is 0, the default value.
 */
namespace Cymevio.Database.Search
{
    public enum GroupOperator
    {
        None, StartGroup, EndGroup
    }
}
