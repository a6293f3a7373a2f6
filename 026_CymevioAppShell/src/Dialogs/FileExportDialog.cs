using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Writes the given item contents, each as a file named after its key, into a folder the
    /// user picks.
    /// </summary>
    public static class FileExportDialog
    {
        /// <summary>
        /// Does nothing when there is nothing to export, so the user is never asked for a folder in
        /// vain.
        /// </summary>
        public static void Show(IWin32Window owner, DatabaseProvider dbProvider, IMessageService ims, Dictionary<string, MemoryStream> objectStreams)
        {
            if (objectStreams == null || objectStreams.Count == 0)
                return;

            using (var dlg = new FolderBrowserDialog { Description = "Export to folder" })
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return;
                int count = 0;
                try
                {
                    foreach (var entry in objectStreams)
                    {
                        // The key is used as the file name exactly as it stands.
                        string path = Path.Combine(dlg.SelectedPath, entry.Key);
                        // An existing file is written only when the user answers Yes; a skipped
                        // file is not counted.
                        if (File.Exists(path) && ims.ShowQuestionDialog("Overwrite '" + path + "'?") != Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                            continue;
                        File.WriteAllBytes(path, entry.Value.ToArray());
                        count++;
                    }
                    // The first failing write ends the loop: files written before it stay on disk,
                    // and only the error is shown, not the count.
                    ims.ShowInfoDialog(count + " item(s) exported to " + dlg.SelectedPath);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }
    }
}
