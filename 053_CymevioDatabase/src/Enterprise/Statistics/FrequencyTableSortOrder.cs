/*
 * Sort choices for frequency tables, by value or by frequency in either direction; None is 4.
 */
namespace Cymevio.Database.Enterprise.Statistics
{
    public enum FrequencyTableSortOrder
    {
        Value_Ascending,
        Value_Descending,
        Frequency_Ascending,
        Frequency_Descending,
        None
    }
}
