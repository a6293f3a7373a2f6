namespace Cymevio.Common.Log
{
    /// <summary>
    /// Level of a message written to an editor's log; Warn and Warning are the same level.
    /// </summary>
    public enum NLogType
    {
        Debug,
        Information,
        Warning,
        Warn = Warning,
        Error
    }
}
