/*
 * Creates a type via its parameterless constructor; null unless it's a BaseReport.
 */
using System;

namespace Cymevio.Database.Reporting
{
    public class ReportFactory
    {
        public static BaseReport CreateReport(Type type)
        {
            return Activator.CreateInstance(type) as BaseReport;
        }
    }
}
