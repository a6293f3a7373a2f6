/*
 * Declares a rendering class with a method taking a report and a dataset, and a component lookup
 * that returns null.
 */
using System.Collections.Generic;
using System.Data;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Cymevio.Business.Reporting.Rendering
{ 
    public class ReportRenderingEngine
    {
        public void RenderReport(StiReport report, DataSet dataset)
        {
        }

        public List<StiComponent> FindComponents()
        {
            return null;
        }
    }
}
