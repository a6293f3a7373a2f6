using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// The editor of the LINQ and shell query controls: the script editor plus the members those
    /// controls use (content setter, key handling, connection, save).
    /// </summary>
    public class AdvancedQueryTextEditor : ScriptEditor
    {
        public string Content
        {
            set { SetContent(value); }
        }

        public DatabaseProvider Provider { get; private set; }

        public void AddDotNetAssembly(string assemblyPath)
        {
            AddAssembly(assemblyPath);
        }

        // Editing shortcuts the host passes on.
        public void KeyEventHandler(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.A: SelectAll(); break;
                case Keys.Control | Keys.F: Find(); break;
                case Keys.F3: FindNext(); break;
            }
        }

        public void OnConnection(DatabaseProvider provider)
        {
            Provider = provider;
            OnConnection(provider.ConnectionData);
        }

        public void SaveFile(string proposedName)
        {
            using (var dlg = new SaveFileDialog { Filter = Filter, FileName = string.IsNullOrEmpty(CurrentFile) ? proposedName : CurrentFile })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                System.IO.File.WriteAllText(dlg.FileName, TextContent);
                CurrentFile = dlg.FileName;
                ContentChanged = false;
                IsDirty = false;
            }
        }
    }
}
