/*
 * Declares a Log extension tied to log4net's ILog, holding one static logger for the class.
 */
using log4net;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Log", "Log4Net Extension")]
    [BaseExtensionAttribute(typeof(ILog))]
    public class LogExtension : BaseExtension
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LogExtension));

    }
}
