/*
 * Writes log entries from a LogData object or from a LogType and message, optionally with a
 * percent.
 */
using Cymevio.Common.Framework.Data;

namespace Cymevio.Common.Framework.Services
{
    public interface ILogService
    {
        void LogMessage(LogData logData);

        void LogMessage(LogType logType, int percent, string message);

        void LogMessage(LogType logType, string message);
    }
}
