// Stand-in for Stimulsoft.Base (licence key, settings file, grid alignment, drawing types, localization).
using System;
using System.Drawing;
using System.Reflection;
using System.Xml.Linq;
namespace Stimulsoft.Report
{
    /// <summary>Saves and loads the static StiOptions settings as XML.</summary>
    public static class StiConfig
    {
        public static string DefaultReportConfigPath { get; set; }
        public static bool IsAlreadyLoaded { get; private set; }

        public static void Save(string file)
        {
            var root = new XElement("StiSettings");
            Walk(typeof(StiOptions), "", (p, key) => root.Add(new XElement("Option", new XAttribute("Key", key), ToText(p.GetValue(null)))));
            root.Save(file);
        }

        public static void Load(string file)
        {
            var doc = XDocument.Load(file);
            Walk(typeof(StiOptions), "", (p, key) =>
            {
                foreach (var e in doc.Root.Elements("Option"))
                    if ((string)e.Attribute("Key") == key) p.SetValue(null, FromText(e.Value, p.PropertyType));
            });
            IsAlreadyLoaded = true;
        }

        static void Walk(Type t, string prefix, Action<PropertyInfo, string> visit)
        {
            foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Static))
                if (p.CanWrite && p.PropertyType != typeof(string[])) visit(p, prefix + p.Name);
            foreach (var n in t.GetNestedTypes()) Walk(n, prefix + n.Name + ".", visit);
        }

        static string ToText(object v) => v is Color c ? ColorTranslator.ToHtml(c) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);

        static object FromText(string s, Type t)
        {
            if (t == typeof(Color)) return ColorTranslator.FromHtml(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            return Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace Stimulsoft.Base
{
    public static class StiLicense
    {
        public static string Key { get; set; }
    }

    public static class StiAlignValue
    {
        /// <summary>Rounds value to the nearest multiple of grid; aboveZero keeps at least one grid step.</summary>
        public static double AlignToMinGrid(double value, double grid, bool aboveZero)
        {
            double r = Math.Round(Math.Round(value / grid, MidpointRounding.AwayFromZero) * grid, 10);
            return aboveZero && r <= 0 ? grid : r;
        }
    }
}

namespace Stimulsoft.Base.Design
{
    /// <summary>Design-time helpers; the stand-in has no designer host.</summary>
    internal static class StiDesignNamespace { }
}

namespace Stimulsoft.Base.Localization
{
    public static class StiLocalization
    {
        /// <summary>The stand-in ships no localization files: the key is the text.</summary>
        public static string Get(string category, string key) => key;
    }
}

namespace Stimulsoft.Base.Drawing
{
    public struct RectangleD
    {
        public RectangleD(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Right => X + Width;
        public double Bottom => Y + Height;
        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Width},{Height}");
        public static RectangleD Parse(string s)
        {
            var p = Array.ConvertAll(s.Split(','), v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
            return new RectangleD(p[0], p[1], p[2], p[3]);
        }
    }

    [Flags]
    public enum StiBorderSides { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }

    /// <summary>
    /// Only Solid exists here, while Stimulsoft's StiPenStyle also has dashed, dotted, double and
    /// none styles.
    /// </summary>
    public enum StiPenStyle { Solid }

    /// <summary>
    /// Stimulsoft's enum also has Width, for justified text, which this stub lacks.
    /// </summary>
    public enum StiTextHorAlignment { Left, Center, Right }

    public enum StiVertAlignment { Top, Center, Bottom }

    /// <summary>
    /// Only StiSolidBrush derives from it here, while Stimulsoft also has empty, gradient, hatch,
    /// glare and glass brushes.
    /// </summary>
    public abstract class StiBrush { }

    public class StiSolidBrush : StiBrush
    {
        public StiSolidBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class StiBorder
    {
        public StiBorder() : this(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid) { }
        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style) : this(side, color, size, style, false, 4, new StiSolidBrush(Color.Black)) { }
        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style, bool dropShadow, double shadowSize, StiBrush shadowBrush)
        {
            Side = side; Color = color; Size = size; Style = style; DropShadow = dropShadow; ShadowSize = shadowSize; ShadowBrush = shadowBrush;
        }
        public StiBorderSides Side { get; set; }
        public Color Color { get; set; }
        public double Size { get; set; }
        public StiPenStyle Style { get; set; }
        public bool DropShadow { get; set; }
        public double ShadowSize { get; set; }
        public StiBrush ShadowBrush { get; set; }
    }
}
