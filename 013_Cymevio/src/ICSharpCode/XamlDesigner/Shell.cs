using System;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core.Data;
using ICSharpCode.WpfDesign.Designer.Services;

namespace ICSharpCode.XamlDesigner
{
    /// <summary>
    /// The designer state the widgets reach while they load: the dashboard being designed and the
    /// services of the designer window that is active.
    /// </summary>
    public class Shell
    {
        public static readonly Shell Instance = new Shell();

        public Document CurrentDocument { get; set; }

        public IDashboardService DashboardService { get; set; }

        public IProjectService ProjectService { get; set; }

        /// <summary>
        /// The current dashboard's component with this id, or null when it has none of type T.
        /// </summary>
        public T GetComponentById<T>(Guid id) where T : BaseDComponent
        {
            return CurrentDocument == null ? null : CurrentDocument.Dashboard.Items.GetById(id) as T;
        }

        /// <summary>
        /// Shows the XAML of the current dashboard's layout.
        /// </summary>
        public void JumpToError(XamlError error)
        {
            if (CurrentDocument != null)
                CurrentDocument.Window.ShowXaml();
        }
    }

    /// <summary>
    /// A dashboard open in a designer window.
    /// </summary>
    public class Document
    {
        public Document(NDashboard dashboard, MainWindow window)
        {
            Dashboard = dashboard;
            Window = window;
        }

        public NDashboard Dashboard { get; private set; }

        public MainWindow Window { get; private set; }
    }

    public enum DesignerType
    {
        Dashboard
    }
}
