using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Scripting.Controls
{
    /// <summary>
    /// Lets the user locate the program a scripting module runs (python, Rscript, octave, ...).
    /// </summary>
    public static class BrowseExePathDialog
    {
        // The chosen path, or an empty string when the user cancels.
        public static string Show(IWin32Window owner, string moduleName, string exePathValue, IMessageService ims)
        {
            using (var dlg = new OpenFileDialog { Title = moduleName + ": select the program", Filter = "Programs (*.exe)|*.exe|All Files (*.*)|*.*", CheckFileExists = true })
            {
                if (!string.IsNullOrEmpty(exePathValue))
                {
                    string dir = Path.GetDirectoryName(exePathValue);
                    if (Directory.Exists(dir))
                        dlg.InitialDirectory = dir;
                    dlg.FileName = Path.GetFileName(exePathValue);
                }
                return dlg.ShowDialog(owner) == DialogResult.OK ? dlg.FileName : string.Empty;
            }
        }
    }
}
