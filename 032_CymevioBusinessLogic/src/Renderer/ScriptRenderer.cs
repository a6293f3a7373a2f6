using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Engine.Csv;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json;

namespace Cymevio.Business.Logic.Renderer
{
    /// <summary>
    /// Renders a script or page template (Content) into ContentRendered:
    /// 1. "@name" parameters are replaced by their values;
    /// 2. each occurrence of a registered element, e.g. savefig(...) or &lt;DataPrint .../&gt;, is
    ///    replaced by what RenderCustomElement makes of it. Elements name data and files as
    ///    "{Name|format=csv|title=Sales}"; the helpers turn them into files of the run: data to
    ///    read (ReadFile writes the bound table or data source), data the script writes
    ///    (AddWriteFile; read back into the result by GetOutputFiles) and plots (AddPlotFile;
    ///    collected by GetPlots);
    /// 3. "{Column}" and "{Table.Column}" are replaced by the values of the first row of the bound
    ///    data.
    /// </summary>
    public class ScriptRenderer
    {
        private class Element
        {
            public string Name, Prefix, Open, Close, EndMarker;
            public bool HasEndTag;
            public Dictionary<string, string> Attributes;
        }

        private class RunFile
        {
            public string Name, Title, Path, Separator;
        }

        private readonly List<Element> elements = new List<Element>();
        private readonly List<RunFile> plots = new List<RunFile>();
        private readonly List<RunFile> outputs = new List<RunFile>();
        private readonly List<DataTable> tables = new List<DataTable>();
        private Dictionary<string, string> parameters = new Dictionary<string, string>();
        private IDataSetProvider dataSetProvider;
        private Element current;

        public string Content { get; set; } = string.Empty;
        public string ContentRendered { get; set; } = string.Empty;
        public string OutputContent { get; set; } = string.Empty;
        public string[] Scripts { get; set; }
        public IFrameworkServiceProvider IFSProvider { get; set; }

        /// <summary>
        /// Attributes shared by elements registered without their own.
        /// </summary>
        public Dictionary<string, string> AttributesDict { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Registers an element written prefix + name + open ... close, e.g. ("savefig", "", "(",
        /// ")"). With an empty close it runs to the end of the line. Attributes hold defaults of
        /// the element such as "sep".
        /// </summary>
        public void AddElement(string name, string prefix, string open, string close, Dictionary<string, string> attributes)
        {
            AddElement(name, prefix, open, close, attributes, string.Empty, false);
        }

        /// <summary>
        /// As above; endMarker precedes close at the end ("/" for "&lt;Name ... /&gt;"), and with
        /// hasEndTag the element runs to its end tag (prefix + endMarker + name + close).
        /// </summary>
        public void AddElement(string name, string prefix, string open, string close, Dictionary<string, string> attributes, string endMarker, bool hasEndTag)
        {
            elements.Add(new Element { Name = name, Prefix = prefix ?? string.Empty, Open = open ?? string.Empty, Close = close ?? string.Empty, EndMarker = endMarker ?? string.Empty, HasEndTag = hasEndTag, Attributes = attributes ?? AttributesDict });
        }

        protected virtual string RenderCustomElement(string element, string[] attDic, string expression)
        {
            return expression;
        }

        public void BindData(List<DataSet> dsList, Dictionary<string, string> paramsDic)
        {
            tables.Clear();
            if (dsList != null)
                tables.AddRange(dsList.Where(ds => ds != null).SelectMany(ds => ds.Tables.Cast<DataTable>()));
            SetParameters(paramsDic);
        }

        public void BindData(DataTable table, Dictionary<string, string> paramsDic)
        {
            tables.Clear();
            if (table != null)
                tables.Add(table);
            SetParameters(paramsDic);
        }

        private void SetParameters(Dictionary<string, string> paramsDic)
        {
            if (paramsDic != null)
                parameters = paramsDic;
        }

        /// <summary>
        /// Renders with data sources served by the given provider.
        /// </summary>
        public void Render(IDataSetProvider provider, Dictionary<string, string> paramsDic)
        {
            dataSetProvider = provider;
            Render(true, true, paramsDic);
        }

        public void Render(bool bindValues, bool renderElements, Dictionary<string, string> paramsDic)
        {
            SetParameters(paramsDic);
            string text = ReplaceParameters(Content ?? string.Empty);
            if (renderElements)
            {
                foreach (Element element in elements)
                    text = RenderElements(text, element);
            }
            if (bindValues)
                text = BindValues(text);
            ContentRendered = text;
        }

        private string ReplaceParameters(string text)
        {
            foreach (var p in parameters.OrderByDescending(p => p.Key.Length))
                text = text.Replace(p.Key.StartsWith("@") ? p.Key : "@" + p.Key, p.Value);
            return text;
        }

        private string RenderElements(string text, Element element)
        {
            string start = element.Prefix + element.Name + element.Open;
            var sb = new StringBuilder();
            int pos = 0;
            while (true)
            {
                int i = text.IndexOf(start, pos, StringComparison.OrdinalIgnoreCase);
                while (i > 0 && element.Prefix.Length == 0 && (char.IsLetterOrDigit(text[i - 1]) || text[i - 1] == '_' || text[i - 1] == '.'))
                    i = text.IndexOf(start, i + 1, StringComparison.OrdinalIgnoreCase);
                if (i < 0)
                    break;
                int end = FindEnd(text, i + start.Length, element);
                string expression = text.Substring(i, end - i);
                sb.Append(text, pos, i - pos);
                current = element;
                string[] attDic = element.Attributes.Select(a => a.Key + "=" + a.Value).ToArray();
                sb.Append(RenderCustomElement(element.Name.Trim(), attDic, expression));
                current = null;
                pos = end;
            }
            sb.Append(text, pos, text.Length - pos);
            return sb.ToString();
        }

        /// <summary>
        /// The index after the element's end: its close (nested opens counted), its end tag, or
        /// the end of the line.
        /// </summary>
        private static int FindEnd(string text, int from, Element element)
        {
            string close = element.HasEndTag ? element.Prefix + element.EndMarker + element.Name + element.Close : element.EndMarker + element.Close;
            if (close.Length == 0)
            {
                int eol = text.IndexOfAny(new[] { '\r', '\n' }, from);
                return eol < 0 ? text.Length : eol;
            }
            int depth = 0;
            for (int i = from; i < text.Length; i++)
            {
                if (!element.HasEndTag && element.Open.Length > 0 && element.Open != close && string.CompareOrdinal(text, i, element.Open, 0, element.Open.Length) == 0)
                    depth++;
                else if (string.Compare(text, i, close, 0, close.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (depth == 0)
                        return i + close.Length;
                    depth--;
                }
            }
            return text.Length;
        }

        private string BindValues(string text)
        {
            foreach (DataTable table in tables.Where(t => t.Rows.Count > 0))
            {
                foreach (DataColumn col in table.Columns)
                {
                    string value = Convert.ToString(table.Rows[0][col]);
                    text = text.Replace("{" + table.TableName + "." + col.ColumnName + "}", value);
                    text = text.Replace("{" + col.ColumnName + "}", value);
                }
            }
            return text;
        }

        /// <summary>
        /// The argument as written, without surrounding blanks and quotes, parameters replaced.
        /// </summary>
        public string GetExpression(string expression)
        {
            return ReplaceParameters(TrimStartEnd(expression ?? string.Empty));
        }

        public string GetExpressionWithoutBrackets(string expression)
        {
            return GetExpression(expression).TrimStart('{').TrimEnd('}').Trim();
        }

        public string TrimStartEnd(string text)
        {
            return text.Trim().Trim('"', '\'').Trim();
        }

        public string GetSafeFilename(string name)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '|', '=', ' ' }).ToArray();
            return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        private string Separator(IEnumerable<string> properties)
        {
            foreach (string p in properties ?? Enumerable.Empty<string>())
            {
                string[] kv = p.Split(new[] { '=' }, 2);
                if (kv.Length == 2 && kv[0].Trim().Equals("sep", StringComparison.OrdinalIgnoreCase))
                    return TrimStartEnd(kv[1]).Replace("\\t", "\t");
            }
            string sep;
            return current != null && current.Attributes.TryGetValue("sep", out sep) ? sep : ",";
        }

        private static string TempPath(string name, string defaultExtension)
        {
            string ext = Path.HasExtension(name) ? string.Empty : defaultExtension;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name + ext).Replace('\\', '/');
        }

        private DataTable FindTable(string name)
        {
            var table = tables.FirstOrDefault(t => t.TableName.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (table != null)
                return table;
            var provider = dataSetProvider ?? (IFSProvider != null ? IFSProvider.GetService<IDataSetProvider>() : null);
            if (provider == null)
                throw new InvalidOperationException("No data named '" + name + "'.");
            var ds = provider.GetDefaultDataSet(name, parameters);
            if (ds == null || ds.Tables.Count == 0)
                throw new InvalidOperationException("The data source '" + name + "' gives no data.");
            return ds.Tables[0];
        }

        /// <summary>
        /// Writes the data named name (a bound table, or a data source) to a file the script reads,
        /// as JSON for format json and as CSV otherwise; the file's path.
        /// </summary>
        public string ReadFile(string name, string format, string fileName, string[] attributes, string[] properties)
        {
            DataTable table = FindTable(name);
            bool json = string.Equals(format, "json", StringComparison.OrdinalIgnoreCase);
            string path = TempPath(GetSafeFilename(fileName), json ? ".json" : ".csv");
            File.WriteAllText(path, json ? JsonConvert.SerializeObject(table, Formatting.Indented) : CsvFileManager.ToCsv(table, Separator(properties)));
            return path;
        }

        /// <summary>
        /// A file the script writes data into (CSV); GetOutputFiles reads it back as the table
        /// name. The file's path.
        /// </summary>
        public string AddWriteFile(string name, string[] attributes, string[] tokens, string[] properties)
        {
            var file = new RunFile { Name = name, Path = TempPath(GetSafeFilename(name), ".csv"), Separator = Separator(properties) };
            outputs.Add(file);
            return file.Path;
        }

        public string AddPlotFile(string name)
        {
            return AddPlotFile(name, name);
        }

        /// <summary>
        /// A file the script draws into (an image, or a page or text); GetPlots adds it to the
        /// result. The file's path.
        /// </summary>
        public string AddPlotFile(string name, string title)
        {
            var file = new RunFile { Name = name, Title = string.IsNullOrEmpty(title) ? name : title, Path = TempPath(GetSafeFilename(name), ".png") };
            plots.Add(file);
            return file.Path;
        }

        /// <summary>
        /// Adds the plot files the run wrote to the table "Plots" (Id, Name, Title, Type and Plot
        /// bytes for images, File for pages, Text for text and XML).
        /// </summary>
        public void GetPlots(DataSet resultDataSet)
        {
            DataTable dt = resultDataSet.Tables["Plots"];
            if (dt == null)
            {
                dt = new DataTable("Plots");
                dt.Columns.Add("Id", typeof(int));
                foreach (string c in new[] { "Name", "Title", "Type", "File", "Text" })
                    dt.Columns.Add(c);
                dt.Columns.Add("Plot", typeof(byte[]));
                resultDataSet.Tables.Add(dt);
            }
            foreach (RunFile plot in plots.Where(p => File.Exists(p.Path)))
            {
                DataRow row = dt.NewRow();
                row["Id"] = dt.Rows.Count + 1;
                row["Name"] = plot.Name;
                row["Title"] = plot.Title;
                switch (Path.GetExtension(plot.Path).ToLowerInvariant())
                {
                    case ".html":
                    case ".htm":
                        row["Type"] = "link";
                        row["File"] = plot.Path;
                        break;
                    case ".txt":
                    case ".svg":
                    case ".xml":
                        row["Type"] = Path.GetExtension(plot.Path).Equals(".txt", StringComparison.OrdinalIgnoreCase) ? "text" : "xml";
                        row["Text"] = File.ReadAllText(plot.Path);
                        break;
                    default:
                        row["Type"] = "image";
                        row["Plot"] = File.ReadAllBytes(plot.Path);
                        break;
                }
                dt.Rows.Add(row);
            }
            plots.Clear();
        }

        /// <summary>
        /// Adds the data files the run wrote as tables named after them.
        /// </summary>
        public void GetOutputFiles(DataSet resultds)
        {
            foreach (RunFile output in outputs.Where(o => File.Exists(o.Path)))
            {
                var table = new DataTable(output.Name);
                using (var parser = new TextFieldParser(output.Path) { Delimiters = new[] { output.Separator }, HasFieldsEnclosedInQuotes = true })
                {
                    string[] header = parser.ReadFields();
                    if (header == null)
                        continue;
                    foreach (string h in header)
                        table.Columns.Add(table.Columns.Contains(h) ? h + table.Columns.Count : h);
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        table.Rows.Add(fields.Take(table.Columns.Count).Cast<object>().ToArray());
                    }
                }
                if (resultds.Tables.Contains(table.TableName))
                    resultds.Tables.Remove(table.TableName);
                resultds.Tables.Add(table);
            }
            outputs.Clear();
        }
    }
}
