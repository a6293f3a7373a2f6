// Stand-in for Stimulsoft.Report.Wpf / .WpfDesign: the WPF designer's static events and WPF viewer entry (they use the WinForms designer and viewer).
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report
{
    public static class StiReportWpfExtensions
    {
        /// <summary>Shows the report in the viewer, owned by the WPF window.</summary>
        public static void ShowWithWpf(this StiReport report, Window owner, bool dialog) =>
            report.Show(owner == null ? null : new Owner { Handle = new WindowInteropHelper(owner).Handle }, dialog);

        class Owner : System.Windows.Forms.IWin32Window { public IntPtr Handle { get; set; } }
    }
}

namespace Stimulsoft.Report.Wpf { internal static class StiWpfNamespace { } }

namespace Stimulsoft.Report.WpfDesign
{
    public static class StiWpfDesigner
    {
        public static event StiSavingObjectEventHandler SavingReport { add => StiDesigner.SavingReport += value; remove => StiDesigner.SavingReport -= value; }
        public static event EventHandler SavedReport { add => StiDesigner.SavedReport += value; remove => StiDesigner.SavedReport -= value; }
        public static event CancelEventHandler ClosingDesigner { add => StiDesigner.ClosingDesigner += value; remove => StiDesigner.ClosingDesigner -= value; }
        public static bool DontSaveDesignerConfig { get; set; }
        public static bool DontAskSaveReport { get; set; }
    }
}
