/*
 * Logical link between search terms, with None as value 2.
 */
namespace Cymevio.Database.Search
{
    public enum AndOrOperator { And, Or, None };
}
