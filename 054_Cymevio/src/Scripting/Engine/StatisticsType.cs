namespace Cymevio.Scripting.Engine
{
    /// <summary>
    /// Which statistics StatisticsEngine computes for a series; All is the full set.
    /// </summary>
    public enum StatisticsType
    {
        All
    }
}
