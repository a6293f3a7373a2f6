using System.Data;
using System.Windows.Forms;
using Stimulsoft.Report;

namespace Cymevio.Database.Reporting
{
    // WinForms overloads: render and show the report modally over a Form.
    public partial class ReportManager
    {
        public void ViewReport(BaseReport br, DataSet dataSet, Form parent, string masterTable)
        {
            var report = new StiReport();
            report.StoreImagesInResources = false;
            br.DoReport(report, dataSet, masterTable, masterTable);
            ShowReport(report, dataSet, parent);
        }

        public void ViewReport(byte[] reportDef, DataSet dataSet, Form parent, string masterTable)
        {
            var report = new StiReport();
            report.StoreImagesInResources = false;
            report.Load(reportDef);
            ShowReport(report, dataSet, parent);
        }

        private static void ShowReport(StiReport report, DataSet dataSet, Form parent)
        {
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            report.Render(false);
            report.Show(parent, true);
        }
    }
}
