/*
 * Search modes valued 0 to 2: plain, full-text, and search with edits.
 */
namespace Cymevio.Database.Search
{
    public enum SearchFunction
    {
        Search,
        FullTextSearch,
        SearchAndEdit
    }
}
