// Stand-in for Stimulsoft.Report.Components: the report's page/band/text object model.
using System.Collections.ObjectModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// This stub has only None and Left, whereas Stimulsoft's StiDockStyle also offers Right, Top,
    /// Bottom and Fill.
    /// </summary>
    public enum StiDockStyle { None, Left }

    public enum StiFilterItem { Expression }

    public class StiComponent
    {
        private StiPage page;

        public string Name { get; set; }
        public string Guid { get; set; }
        public RectangleD ClientRectangle { get; set; }
        public StiBorder Border { get; set; } = new StiBorder();
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);
        public object Interaction { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool CanBreak { get; set; }
        public StiContainer Parent { get; set; }
        public StiPage Page { get => page ?? this as StiPage ?? Parent?.Page; set => page = value; }

        /// <summary>A copy placed at rect, used for the rendered pages.</summary>
        internal virtual StiComponent CloneAt(RectangleD rect)
        {
            var c = (StiComponent)MemberwiseClone();
            c.ClientRectangle = rect;
            c.Parent = null;
            return c;
        }
    }

    public class StiComponentsCollection : Collection<StiComponent>
    {
        private readonly StiContainer owner;
        internal StiComponentsCollection(StiContainer owner) { this.owner = owner; }

        protected override void InsertItem(int index, StiComponent item)
        {
            if (owner != null) item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class StiContainer : StiComponent
    {
        public StiContainer() { Components = new StiComponentsCollection(this); }
        public StiComponentsCollection Components { get; }
        public StiDockStyle DockStyle { get; set; }

        /// <summary>Every component inside this one, at any depth, in order.</summary>
        public StiComponentsCollection GetComponents()
        {
            var all = new StiComponentsCollection(null);
            foreach (var c in Components)
            {
                all.Add(c);
                if (c is StiContainer sub)
                    foreach (var s in sub.GetComponents()) all.Add(s);
            }
            return all;
        }
    }

    public class StiMargins
    {
        public StiMargins(double left, double right, double top, double bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }

    public class StiPage : StiContainer
    {
        public double PageWidth { get; set; } = 21;
        public double PageHeight { get; set; } = 29.7;
        public StiMargins Margins { get; set; } = new StiMargins(1, 1, 1, 1);
        public string ExcelSheetValue { get; set; }
        public StiReport Report { get; set; }

        /// <summary>Printable width: the page width less the side margins.</summary>
        public double Width { get => PageWidth - Margins.Left - Margins.Right; set => PageWidth = value + Margins.Left + Margins.Right; }
        internal double Height => PageHeight - Margins.Top - Margins.Bottom;

        public Bitmap GetThumbnail(int width, int height)
        {
            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                float scale = (float)System.Math.Min(width / PageWidth, height / PageHeight);
                StiPainter.DrawPage(g, this, 0, 0, scale);
            }
            return bmp;
        }
    }

    public abstract class StiBand : StiContainer
    {
        public bool NewPageBefore { get; set; }
    }

    public class StiReportTitleBand : StiBand { }

    public class StiHeaderBand : StiBand
    {
        public StiHeaderBand() { }
        public StiHeaderBand(RectangleD rect) { ClientRectangle = rect; }
        public bool PrintOnAllPages { get; set; }
    }

    public class StiDataBand : StiBand
    {
        public string DataSourceName { get; set; }
        public string DataRelationName { get; set; }
        public StiComponent MasterComponent { get; set; }
        public bool PrintIfDetailEmpty { get; set; } = StiOptions.Engine.PrintIfDetailEmptyDefaultValue;
    }

    public class StiExpression
    {
        public string Value { get; set; }
        public override string ToString() => Value;
    }

    public abstract class StiBaseCondition { }

    public class StiCondition : StiBaseCondition
    {
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
        public string Expression { get; set; }
        public StiFilterItem Item { get; set; }
    }

    public class StiText : StiComponent
    {
        public StiText() { }
        public StiText(RectangleD rect) { ClientRectangle = rect; }
        public StiExpression Text { get; set; } = new StiExpression();
        public StiTextHorAlignment HorAlignment { get; set; }
        public StiVertAlignment VertAlignment { get; set; }
        public Font Font { get; set; } = new Font("Arial", 8);
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);
        public bool WordWrap { get; set; }
        public Collection<StiBaseCondition> Conditions { get; } = new Collection<StiBaseCondition>();

        internal override StiComponent CloneAt(RectangleD rect)
        {
            var t = (StiText)base.CloneAt(rect);
            t.Text = new StiExpression { Value = Text.Value };
            return t;
        }
    }

    public class StiImage : StiComponent
    {
        public StiImage() { }
        public StiImage(RectangleD rect) { ClientRectangle = rect; }
        public Image Image { get; set; }
        public bool Stretch { get; set; }
    }
}
