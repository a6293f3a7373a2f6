/*
 * Log severity kinds starting at 1; Information aliases Info, so both equal 3.
 */
namespace Cymevio.Common.Framework.Data
{
    /// <summary>
    /// Log-Typs
    /// </summary>
    public enum LogType
    {
        Error = 1,
        Warning = 2,
        Info = 3,
        Summary = 4,
        Information = Info,
        Success = 5
    }
}
