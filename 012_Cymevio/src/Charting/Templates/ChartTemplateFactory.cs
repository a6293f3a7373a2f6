/*
 * Builds and caches chart templates for each series chart type, one for each pairing of the border
 * styles and area styles loaded by InitStyles. InitStyles must run before the first
 * GetAvailableTemplates call for a type, because the list for a type is built only once and later
 * style changes never reach it.
 */
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using Charting.Templates.Styles;

namespace Charting.Templates
{
    public class ChartTemplateFactory
    {
        public List<BaseChartBorderStyle> borderStyles = new List<BaseChartBorderStyle>();
        public List<TemplateCategory> cats = new List<TemplateCategory>();
        public List<BaseChartAreaStyle> chartAreas = new List<BaseChartAreaStyle>();
        public Dictionary<SeriesChartType, List<IChartTemplate>> chartTemps = new Dictionary<SeriesChartType, List<IChartTemplate>>();

        public void InitStyles()
        {
            borderStyles.Clear();
            chartAreas.Clear();
            borderStyles.Add(new EmbosChartBorderStyle());
            borderStyles.Add(new RaisedChartBorderStyle());
            borderStyles.Add(new NoneChartBorderStyle());
            chartAreas.Add(new BlueChartAreaStyle());
            chartAreas.Add(new RedChartAreaStyle());
        }

        /// <summary>
        /// The outer loop is over borders, so three borders and two areas give six templates,
        /// ordered Emboss+Blue, Emboss+Red, Raised+Blue and so on. All templates of a type share
        /// the same style objects.
        /// </summary>
        private List<IChartTemplate> AddChartTemplates(SeriesChartType ctype)
        {
            var templates = new List<IChartTemplate>();
            chartTemps[ctype] = templates;
            foreach (BaseChartBorderStyle borderStyle in borderStyles)
            {
                foreach (BaseChartAreaStyle areaStyle in chartAreas)
                {
                    templates.Add(new DefaultChartTemplate(ctype, areaStyle, borderStyle));
                }
            }
            return templates;
        }

        public IEnumerable<IChartTemplate> GetAvailableTemplates(SeriesChartType ctype)
        {
            List<IChartTemplate> templates = null;
            if (!chartTemps.TryGetValue(ctype, out templates))
                templates = AddChartTemplates(ctype);
            return templates;
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<TemplateCategory> GetAvailableCategories()
        {
            return cats;
        }
    }
}
