/*
 * Holds a name and title, both starting empty, with no accessors.
 */
using Stimulsoft.Report;

namespace Reporting.Data
{
    public class ReportDefinition
    {
        string name = string.Empty;
        string title = string.Empty;     
    }
}
