// Stand-in for Stimulsoft.Report.StiReport: loads/saves templates, registers data, compiles, renders, exports and shows reports.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report
{
    public class StiMetaTag
    {
        public StiMetaTag(string name, string tag) { Name = name; Tag = tag; }
        public string Name { get; set; }
        public string Tag { get; set; }
    }

    public class StiMetaTagCollection : Collection<StiMetaTag>
    {
        public StiMetaTag this[string name] => this.FirstOrDefault(t => t.Name == name);
    }

    public class StiPagesCollection : Collection<StiPage>
    {
        private readonly StiReport report;
        internal StiPagesCollection(StiReport report) { this.report = report; }

        protected override void InsertItem(int index, StiPage item)
        {
            item.Report = report;
            base.InsertItem(index, item);
        }
    }

    public class StiReport : Component
    {
        public StiReport()
        {
            Pages = new StiPagesCollection(this);
            RenderedPages = new StiPagesCollection(this);
            Dictionary = new StiDictionary(this);
            Pages.Add(new StiPage { Name = "Page1" });
        }

        public StiPagesCollection Pages { get; }
        public StiPagesCollection RenderedPages { get; }
        public StiDictionary Dictionary { get; }
        public StiDataSourcesCollection DataSources => Dictionary.DataSources;
        public StiMetaTagCollection MetaTags { get; } = new StiMetaTagCollection();
        public string ReportFile { get; set; }
        public string ReportName { get; set; } = "Report";
        public string ReportAlias { get; set; } = "Report";
        public bool CacheAllData { get; set; }
        public bool StoreImagesInResources { get; set; } = true;
        public event StiExportEventHandler Exporting;

        /// <summary>Data registered with RegData, by name, in registration order.</summary>
        internal List<KeyValuePair<string, object>> RegisteredData { get; } = new List<KeyValuePair<string, object>>();

        public void RegData(string name, object data) => RegData(name, data, false);

        /// <summary>Registers a DataSet or DataTable under name; clearBefore drops all data registered earlier.</summary>
        public void RegData(string name, object data, bool clearBefore)
        {
            if (clearBefore) RegisteredData.Clear();
            RegisteredData.RemoveAll(r => r.Key == name);
            RegisteredData.Add(new KeyValuePair<string, object>(name, data));
        }

        #region Templates
        public void Load(string path) => Load(File.ReadAllBytes(path));
        public void Load(Stream stream) => Load(ReadAll(stream));

        /// <summary>Loads a template saved by Save; a packed (gzip) template is unpacked first.</summary>
        public void Load(byte[] bytes)
        {
            if (bytes.Length > 1 && bytes[0] == 0x1f && bytes[1] == 0x8b) bytes = Unpack(bytes);
            StiTemplate.Read(this, bytes);
        }

        public void LoadPackedReport(string path) => Load(Unpack(File.ReadAllBytes(path)));
        public void LoadPackedReport(Stream stream) => Load(Unpack(ReadAll(stream)));
        public void LoadEncryptedReport(string path, string password) => Load(Decrypt(File.ReadAllBytes(path), password));
        public void LoadEncryptedReport(Stream stream, string password) => Load(Decrypt(ReadAll(stream), password));

        public void Save(Stream stream) => StiTemplate.Write(this, stream);

        /// <summary>A compiled report: the first StiReport subclass in the assembly.</summary>
        public static StiReport GetReportFromAssembly(string path) => FromAssembly(Assembly.LoadFrom(path));
        public static StiReport GetReportFromAssembly(Stream stream) => FromAssembly(Assembly.Load(ReadAll(stream)));

        static StiReport FromAssembly(Assembly asm)
        {
            var type = asm.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(StiReport)) && !t.IsAbstract)
                ?? throw new Exception("The assembly '" + asm.FullName + "' contains no report.");
            return (StiReport)Activator.CreateInstance(type);
        }

        static byte[] ReadAll(Stream s) { var ms = new MemoryStream(); s.CopyTo(ms); return ms.ToArray(); }

        static byte[] Unpack(byte[] bytes)
        {
            using (var z = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress)) return ReadAll(z);
        }

        /// <summary>Encrypted templates are AES with a key derived from the password.</summary>
        static byte[] Decrypt(byte[] bytes, string password)
        {
            using (var kdf = new Rfc2898DeriveBytes(password ?? "", Encoding.UTF8.GetBytes("StiReport.Template"), 1000))
            using (var aes = Aes.Create())
            {
                aes.Key = kdf.GetBytes(32); aes.IV = kdf.GetBytes(16);
                try { using (var d = aes.CreateDecryptor()) return d.TransformFinalBlock(bytes, 0, bytes.Length); }
                catch (CryptographicException) { throw new Exception("The password of the encrypted report is wrong."); }
            }
        }
        #endregion

        /// <summary>Checks the template: component names must be unique and expressions closed.</summary>
        public void Compile()
        {
            // Stimulsoft's Compile generates and compiles the report's code. This stub compiles
            // nothing and only reports two errors: a component name used twice, and a text that
            // still holds a brace after each innermost {...} pair is removed once. For example
            // "{a", "b}" and the nested "{{x}}" all fail.
            var errors = new List<string>();
            var names = new HashSet<string>();
            foreach (var c in Pages.Cast<StiComponent>().Concat(Pages.SelectMany(p => p.GetComponents())))
            {
                if (!string.IsNullOrEmpty(c.Name) && !names.Add(c.Name)) errors.Add("The name '" + c.Name + "' is used more than once.");
                if (c is StiText t && t.Text.Value != null && Regex.Replace(t.Text.Value, @"\{[^{}]*\}", "").IndexOfAny(new[] { '{', '}' }) >= 0)
                    errors.Add(c.Name + ": unclosed expression in '" + t.Text.Value + "'.");
            }
            if (errors.Count > 0) throw new Exception("Compiling the report failed:\n" + string.Join("\n", errors));
        }

        /// <summary>
        /// Unlike Stimulsoft's Render(true), which shows a progress window, this stub ignores
        /// showProgress.
        /// </summary>
        public void Render() => Render(true);

        /// <summary>Fills RenderedPages from the bands and the registered data.</summary>
        public void Render(bool showProgress) => new StiRenderer(this).Run();

        #region Export
        public void ExportDocument(StiExportFormat format, string file) => ExportDocument(format, file, null);
        public void ExportDocument(StiExportFormat format, Stream stream) => ExportDocument(format, stream, null);

        public void ExportDocument(StiExportFormat format, string file, StiExportSettings settings)
        {
            using (var fs = File.Create(file)) ExportDocument(format, fs, settings);
        }

        public void ExportDocument(StiExportFormat format, Stream stream, StiExportSettings settings)
        {
            Exporting?.Invoke(this, new StiExportEventArgs(format));
            if (RenderedPages.Count == 0) Render(false);
            StiExporter.Export(this, format, stream, settings);
        }
        #endregion

        #region Windows
        public void Show() => Show(false);
        public void Show(bool dialog) => Show(null, dialog);

        public void Show(IWin32Window owner, bool dialog)
        {
            var form = new Form { Text = StiOptions.Viewer.ViewerTitle + " - " + ReportAlias, Width = 900, Height = 700 };
            form.Controls.Add(new Viewer.StiViewerControl { Dock = DockStyle.Fill, Report = this });
            if (dialog) { using (form) form.ShowDialog(owner); }
            else form.Show(owner);
        }

        public void Design(bool dialog, IWin32Window owner) => Stimulsoft.Report.Design.StiDesigner.Open(this, dialog, owner);
        #endregion
    }
}
