// Stand-in for Stimulsoft's template (.mrt) serializer: the report model as plain XML, written and read by reflection.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    internal static class StiTemplate
    {
        static readonly string[] Skip = { "Page", "Parent", "Report", "Interaction", "Width" };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Write(StiReport r, Stream stream)
        {
            var d = r.Dictionary;
            // Only StiDataTableSource entries are written, so other kinds of data source are lost
            // on save, whereas Stimulsoft's serializer keeps the whole dictionary. The XML layout
            // is this stub's own, so Read accepts what Write produced, not templates saved by
            // Stimulsoft.
            new XElement("StiReport", new XAttribute("ReportName", r.ReportName ?? ""), new XAttribute("ReportAlias", r.ReportAlias ?? ""),
                new XElement("MetaTags", r.MetaTags.Select(t => new XElement("MetaTag", new XAttribute("Name", t.Name), new XAttribute("Tag", t.Tag ?? "")))),
                new XElement("DataSources", d.DataSources.OfType<StiDataTableSource>().Select(s =>
                    new XElement("DataSource", new XAttribute("Name", s.Name), new XAttribute("NameInSource", s.NameInSource ?? "")))),
                new XElement("Relations", d.Relations.Select(x => new XElement("Relation", new XAttribute("NameInSource", x.NameInSource),
                    new XAttribute("Parent", x.ParentSource?.Name ?? ""), new XAttribute("Child", x.ChildSource?.Name ?? ""),
                    new XAttribute("ParentColumns", string.Join(";", x.ParentColumns)), new XAttribute("ChildColumns", string.Join(";", x.ChildColumns))))),
                new XElement("Pages", r.Pages.Select(ToXml))).Save(stream);
        }

        public static void Read(StiReport r, byte[] bytes)
        {
            var root = XDocument.Load(new MemoryStream(bytes)).Root;
            if (root.Name != "StiReport") throw new Exception("The data is not a report template.");
            var d = r.Dictionary;
            r.ReportName = (string)root.Attribute("ReportName"); r.ReportAlias = (string)root.Attribute("ReportAlias");
            r.MetaTags.Clear(); d.DataSources.Clear(); d.Relations.Clear(); r.Pages.Clear(); r.RenderedPages.Clear();
            foreach (var e in root.Element("MetaTags").Elements()) r.MetaTags.Add(new StiMetaTag((string)e.Attribute("Name"), (string)e.Attribute("Tag")));
            foreach (var e in root.Element("DataSources").Elements()) d.DataSources.Add(new StiDataTableSource((string)e.Attribute("NameInSource"), (string)e.Attribute("Name")));
            foreach (var e in root.Element("Relations").Elements())
                d.Relations.Add(new StiDataRelation((string)e.Attribute("NameInSource"), d.DataSources[(string)e.Attribute("Parent")], d.DataSources[(string)e.Attribute("Child")],
                    ((string)e.Attribute("ParentColumns")).Split(';'), ((string)e.Attribute("ChildColumns")).Split(';')));
            var refs = new List<Action<Dictionary<string, StiComponent>>>();
            foreach (var e in root.Element("Pages").Elements()) r.Pages.Add((StiPage)FromXml(e, refs));
            var byName = r.Pages.SelectMany(p => p.GetComponents()).Where(c => c.Name != null).GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var fix in refs) fix(byName);
        }

        static IEnumerable<PropertyInfo> Props(Type t) =>
            t.GetProperties().Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && !Skip.Contains(p.Name));

        static XElement ToXml(object o)
        {
            var e = new XElement(o.GetType().Name);
            foreach (var p in Props(o.GetType()))
            {
                var v = Format(p.GetValue(o));
                if (v != null) e.SetAttributeValue(p.Name, v);
            }
            if (o is StiContainer c) e.Add(c.Components.Select(ToXml));
            if (o is StiText t) e.Add(t.Conditions.Select(ToXml));
            return e;
        }

        static object FromXml(XElement e, List<Action<Dictionary<string, StiComponent>>> refs)
        {
            var type = typeof(StiComponent).Assembly.GetType("Stimulsoft.Report.Components." + e.Name.LocalName)
                ?? throw new Exception("Unknown report component '" + e.Name + "'.");
            var o = Activator.CreateInstance(type, true);
            foreach (var p in Props(type))
            {
                var a = e.Attribute(p.Name);
                if (a == null) continue;
                if (typeof(StiComponent).IsAssignableFrom(p.PropertyType))
                    refs.Add(all => p.SetValue(o, all.TryGetValue(a.Value, out var c) ? c : null));
                else p.SetValue(o, Parse(a.Value, p.PropertyType));
            }
            foreach (var child in e.Elements())
            {
                var x = FromXml(child, refs);
                if (x is StiComponent comp) ((StiContainer)o).Components.Add(comp);
                else ((StiText)o).Conditions.Add((StiBaseCondition)x);
            }
            return o;
        }

        static string FormatColor(Color c) => c.IsKnownColor ? c.Name : "#" + c.ToArgb().ToString("X8");
        static Color ParseColor(string s) => s.StartsWith("#") ? Color.FromArgb(int.Parse(s.Substring(1), NumberStyles.HexNumber)) : Color.FromName(s);

        static string Format(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case RectangleD r: return r.ToString();
                case StiExpression x: return x.Value;
                case StiSolidBrush b: return FormatColor(b.Color);
                case Color c: return FormatColor(c);
                case Font f: return new FontConverter().ConvertToInvariantString(f);
                case StiBorder b: return FormattableString.Invariant($"{b.Side};{FormatColor(b.Color)};{b.Size}");
                case StiMargins m: return FormattableString.Invariant($"{m.Left},{m.Right},{m.Top},{m.Bottom}");
                case StiComponent c: return c.Name;
                case Image i: using (var ms = new MemoryStream()) { i.Save(ms, System.Drawing.Imaging.ImageFormat.Png); return Convert.ToBase64String(ms.ToArray()); }
                case IConvertible x: return x.ToString(Inv);
                default: return null;
            }
        }

        static object Parse(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(RectangleD)) return RectangleD.Parse(s);
            if (t == typeof(StiExpression)) return new StiExpression { Value = s };
            if (t == typeof(StiBrush)) return new StiSolidBrush(ParseColor(s));
            if (t == typeof(Color)) return ParseColor(s);
            if (t == typeof(Font)) return new FontConverter().ConvertFromInvariantString(s);
            if (t == typeof(Image)) return Image.FromStream(new MemoryStream(Convert.FromBase64String(s)));
            if (t == typeof(StiBorder))
            {
                var b = s.Split(';');
                // The pen style is not stored, so every border loads as StiPenStyle.Solid;
                // Stimulsoft keeps a border's style.
                return new StiBorder((StiBorderSides)Enum.Parse(typeof(StiBorderSides), b[0]), ParseColor(b[1]), double.Parse(b[2], Inv), StiPenStyle.Solid);
            }
            if (t == typeof(StiMargins))
            {
                var m = Array.ConvertAll(s.Split(','), x => double.Parse(x, Inv));
                return new StiMargins(m[0], m[1], m[2], m[3]);
            }
            return t.IsEnum ? Enum.Parse(t, s) : Convert.ChangeType(s, t, Inv);
        }
    }
}
