/*
 * Holds an icon, a display name and a series chart type; the factory hands out a list of these.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates
{
    public class TemplateCategory
    {
        /// <summary>
        /// These defaults last only until the constructor, which always overwrites them.
        /// </summary>
        private SeriesChartType categroy = SeriesChartType.Column;
        private string name = string.Empty;

        public TemplateCategory(Image img, string name, SeriesChartType cat)
        {
            Icon = img;
            Name = name;
            Categroy = cat;
        }

        public Image Icon { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public SeriesChartType Categroy
        {
            get { return categroy; }
            set { categroy = value; }
        }
    }
}
