// Stand-in for Stimulsoft.Report.Viewer/.Design/.Events/.CodeDom: WinForms viewer, a plain template editor, event types, name helper.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Stimulsoft.Report.Wpf")]

namespace Stimulsoft.Report.Viewer
{
    /// <summary>Shows the rendered pages of Report as one scrollable picture, with zoom and close buttons.</summary>
    public class StiViewerControl : UserControl
    {
        private readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
        private readonly ToolStrip tools = new ToolStrip();
        private readonly ToolStripButton close = new ToolStripButton("Close");
        private readonly ToolStripComboBox zoom = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private StiReport report;

        public StiViewerControl()
        {
            // Unlike Stimulsoft's viewer, this control has no page navigation. ShowPages draws all
            // rendered pages into one image, at 96 dpi scaled by the zoom item; for example, 150%
            // gives 144.
            var panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = StiOptions.Viewer.Windows.BackgroundColor };
            panel.Controls.Add(picture);
            zoom.Items.AddRange(new object[] { "50%", "75%", "100%", "150%", "200%" });
            zoom.SelectedIndex = 2;
            zoom.SelectedIndexChanged += (s, e) => ShowPages();
            close.Click += (s, e) => FindForm()?.Close();
            tools.Items.AddRange(new ToolStripItem[] { close, zoom });
            Controls.Add(panel);
            Controls.Add(tools);
        }

        public bool ShowCloseButton { get => close.Visible; set => close.Visible = value; }
        public bool ShowZoom { get => zoom.Visible; set => zoom.Visible = value; }
        /// <summary>
        /// The value is only stored: this control has no bookmarks panel to show it in.
        /// </summary>
        public bool ShowBookmarksPanel { get; set; } = StiOptions.Viewer.Windows.ShowBookmarksPanel;

        /// <summary>The report shown; it is rendered first when it has no rendered pages.</summary>
        public StiReport Report
        {
            get => report;
            set { report = value; if (report != null && report.RenderedPages.Count == 0) report.Render(false); ShowPages(); }
        }

        void ShowPages()
        {
            picture.Image?.Dispose();
            picture.Image = report == null ? null : StiExporter.Picture(report, 96f * int.Parse(zoom.Text.TrimEnd('%')) / 100);
        }
    }
}

namespace Stimulsoft.Report.Design
{
    public class StiSavingObjectEventArgs : EventArgs
    {
        public StiSavingObjectEventArgs(bool saveAs) { SaveAs = saveAs; }
        public bool SaveAs { get; }
    }

    public delegate void StiSavingObjectEventHandler(object sender, StiSavingObjectEventArgs e);

    /// <summary>The designer StiReport.Design opens: the template as editable XML with Save and Save As.</summary>
    internal static class StiDesigner
    {
        public static event StiSavingObjectEventHandler SavingReport;
        public static event EventHandler SavedReport;
        public static event CancelEventHandler ClosingDesigner;

        public static void Open(StiReport report, bool dialog, IWin32Window owner)
        {
            var ms = new MemoryStream();
            report.Save(ms);
            var form = new Form { Text = StiOptions.Designer.DesignerTitle + " - " + report.ReportAlias, Width = 900, Height = 700 };
            var box = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9),
                Text = Encoding.UTF8.GetString(ms.ToArray()).TrimStart('\uFEFF') };
            var tools = new ToolStrip();
            foreach (var saveAs in new[] { false, true })
                tools.Items.Add(saveAs ? "Save As" : "Save", null, (s, e) =>
                {
                    // Unlike Stimulsoft's visual designer, this one edits the template as raw XML.
                    // Save and Save As both reload that text into the report and raise the same
                    // events, but neither writes a file itself. If the XML is invalid, Load throws
                    // before any event is raised.
                    report.Load(Encoding.UTF8.GetBytes(box.Text));
                    SavingReport?.Invoke(form, new StiSavingObjectEventArgs(saveAs));
                    SavedReport?.Invoke(form, EventArgs.Empty);
                });
            form.FormClosing += (s, e) => ClosingDesigner?.Invoke(form, e);
            form.Controls.Add(box);
            form.Controls.Add(tools);
            if (dialog) { using (form) form.ShowDialog(owner); }
            else form.Show(owner);
        }
    }
}

namespace Stimulsoft.Report.Events
{
    public class StiExportEventArgs : EventArgs
    {
        public StiExportEventArgs(StiExportFormat format) { ExportFormat = format; }
        public StiExportFormat ExportFormat { get; }
    }

    public delegate void StiExportEventHandler(object sender, StiExportEventArgs e);
}

namespace Stimulsoft.Report.CodeDom
{
    public static class StiCodeDomSerializator
    {
        /// <summary>A name as an identifier: characters other than letters, digits and '_' become '_'.</summary>
        public static string ReplaceSymbols(string name)
        {
            var s = new string(name.Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray());
            return s.Length > 0 && char.IsDigit(s[0]) ? "_" + s : s;
        }
    }
}

namespace Stimulsoft.Report.Chart { internal static class StiChartNamespace { } }
namespace Stimulsoft.Report.Dialogs { internal static class StiDialogsNamespace { } }
namespace Stimulsoft.Report.Print { internal static class StiPrintNamespace { } }
