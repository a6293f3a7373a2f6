namespace Cymevio.Common.SystemX
{
    /// <summary>
    /// Progress sink handed to the map tasks of a map/reduce run; the search runs pass none.
    /// </summary>
    public class ProgressReporter
    {
    }
}
