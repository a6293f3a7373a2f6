/*
 * Page-range export settings whose format is None; DocumentUtility returns them for export types
 * without their own settings.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace Cymevio.Database.Shared.Logic.Export
{
    public class StiCommonExportSettings : StiPageRangeExportSettings
    {
        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.None;
        }
    }
}
