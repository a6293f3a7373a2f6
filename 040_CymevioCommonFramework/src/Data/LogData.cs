/*
 * Carries one log message with its level, defaulting to Info, and a percentage.
 */
namespace Cymevio.Common.Framework.Data
{
    public class LogData
    {
        public LogType LogType = LogType.Info;
        public string Message=string.Empty ;
        public int Percent;
    }
}
