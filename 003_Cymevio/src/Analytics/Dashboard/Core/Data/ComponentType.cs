/*
 * Kinds of dashboard item; BaseDComponent starts with None.
 */
namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public enum ComponentType
    {
        SQL, LINQ, JSON, StiReport, MSReport, Map, Web, NevChart, MSChart, Image, Parameter, Text, None
    }
}
