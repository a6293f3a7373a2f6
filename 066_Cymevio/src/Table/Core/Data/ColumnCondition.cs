/*
 * A DataFieldCondition subtype that adds no members of its own.
 */
namespace Cymevio.Table.Core.Data
{
    public class ColumnCondition : DataFieldCondition
    {
        public ColumnCondition()
        {
        }
    }
}
