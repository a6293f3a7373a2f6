/*
 * Builds a BaseReport from a type's parameterless constructor; other types give null.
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
