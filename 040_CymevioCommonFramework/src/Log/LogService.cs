namespace Cymevio.Common.Framework.Log
{
    /// <summary>
    /// Logging of the common framework (ITraceLog over log4net). The search engine names this
    /// type to reference the framework assembly when it compiles search code.
    /// </summary>
    public static class LogService
    {
    }
}
