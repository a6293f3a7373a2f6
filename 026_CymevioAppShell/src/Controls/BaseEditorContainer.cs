using System.Windows.Forms;

namespace Cymevio.App.Shell.Controls
{
    /// <summary>
    /// Base of the WinForms containers that host editors in the document area.
    /// </summary>
    public class BaseEditorContainer : UserControl
    {
    }
}
