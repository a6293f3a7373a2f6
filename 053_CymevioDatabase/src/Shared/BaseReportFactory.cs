namespace Cymevio.Database.Shared
{
    using System;
    using Cymevio.Database.Reporting;

    /// <summary>
    /// Base class for creating report factory
    /// </summary>
    public class BaseReportFactory
    {
        public static BaseReport CreateReport(Type type)
        {
            // Returns null when the type cannot be cast to BaseReport; throws if it has no public
            // parameterless constructor.
            return Activator.CreateInstance(type) as BaseReport;
        }
    }
}
