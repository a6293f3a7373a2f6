/*
 * Picks the WPF visualizer control that displays a given dashboard component, based on the
 * component's runtime type. A single static method runs the component through an ordered chain of
 * type tests and returns a new control of the matching kind. It returns null when no test matches.
 * The first matching test wins, so where one component type derives from another, the more
 * specific test has to stay above the general one.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Dashboard.Controls.Logic
{
    /// <summary>
    /// This class is the factory that produces visualizer components.
    /// </summary>
    public class ComponentFactory
    {
        /// <summary>
        /// A null comp fails every `is` test and so yields null. Both script-style pairs of types
        /// map to the same ScriptComponentWpf. The control comes back without InitControl called on
        /// it.
        /// </summary>
        public static IVisualizerControl CreateWpfComponentControl(Cymevio.Dashboard.Core.Data.BaseDComponent comp, bool design)
        {
            // Stays null unless one of the type tests below matches, so callers must handle a null
            // result.
            IVisualizerControl bwpf = null;

            // I-WEB
            if (comp is UriDComponent)
                bwpf = new WebPageComponentWpf();
            else if (comp is WebDComponent)
                bwpf = new WebPageComponentWpf();

            // II-DATA
            else if (comp is DataSetDComponent)
                bwpf = new TableViewComponentWpf();

            // R - REPORTS
            else if (comp is ReportDComponent)
                bwpf = new ReportComponentWpf();

            // III-CHART
            else if (comp is ChartDComponent)
                bwpf = new NetChartComponentWpf();

            // IV-FORM
            else if (comp is DataFormComponent)
                bwpf = new DataEditorVisualizer();

            // V-FILTERS
            else if (comp is PivotTableDComponent)
                bwpf = new PivotTableComponentWpf();

            else if (comp is PowerViewDComponent)
                bwpf = new PowerViewComponentWpf();

            else if (comp is ParameterDComponent)
                bwpf = new ParameterComponentWpf();

            // VI-MISC
            else if (comp is MediaComponent)
                bwpf = new MediaComponentWpf();

            else if (comp is ImageDComponent)
                bwpf = new ImageComponentWpf();

            else if (comp is TextBoxComponent)
                bwpf = new TextBoxComponentWpf();

            else if (comp is HtmlTextDComponent)
                bwpf = new HtmlComponentWpf();

            else if (comp is TextDComponent)
                bwpf = new TextLabelComponentWpf();

            else if (comp is RComponent || comp is RDComponent)
                bwpf = new ScriptComponentWpf();
            else if (comp is ScriptDComponent || comp is ScriptComponent)
                bwpf = new ScriptComponentWpf();

            // Returns the single control chosen by the first matching branch, or null.
            return bwpf;
        }
    }
}
