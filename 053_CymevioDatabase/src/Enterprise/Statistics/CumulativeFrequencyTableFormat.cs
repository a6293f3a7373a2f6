/*
 * Two choices for cumulative frequency tables: EachDatapoint is 0 and EachDatapointOnce is 1.
 */
namespace Cymevio.Database.Enterprise.Statistics
{
    public enum CumulativeFrequencyTableFormat
    {
        EachDatapoint,
        EachDatapointOnce
    }
}
