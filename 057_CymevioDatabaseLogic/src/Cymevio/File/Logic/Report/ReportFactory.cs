using System;
using Cymevio.Database.Provider;

namespace Cymevio.File.Logic.Report
{
    /// <summary>
    /// Static helpers that return reports for a provider type.
    /// </summary>
    public class ReportFactory
    {
        public ReportFactory()
        {
        }

        /// <summary>
        /// Return reports by provider type
        /// </summary>
        /// <param name="dialectType"></param>
        /// <returns></returns>
        public static ReportCollection GetReports(ProviderType dialectType)
        {
            // Returns a new empty collection for every provider type.
            return new ReportCollection();
        }

        /// <summary>
        /// Return Report by Type
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static ReportData GetReport(Type t)
        {
            // Returns null when the type does not derive from ReportData; the type needs a public
            // parameterless constructor.
            return Activator.CreateInstance(t) as ReportData;
        }


        /// <summary>
        /// Return report by name
        /// </summary>
        /// <param name="providerType"></param>
        /// <param name="reportName"></param>
        /// <returns>ReportData instance</returns>
        public static ReportData GetReport(ProviderType providerType, string reportName)
        {
            // Always returns null, whatever the name.
            return null;
        }
    }
}
