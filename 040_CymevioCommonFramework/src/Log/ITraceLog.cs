/*
 * Extends the log4net ILog with Trace-level calls and IsTraceEnabled, so callers can check before
 * formatting costly messages.
 */
using log4net;

namespace Cymevio.Common.Framework.Log
{
    public interface ITraceLog : ILog
    {
        void Trace(object message);

        void Trace(object message, System.Exception t);

        void TraceFormat(string format, params object[] args);

        bool IsTraceEnabled { get; }
    }
}
