using System.IO;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Shell;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Database.Shared.Win;
using Cymevio.Scripting.Controls;

namespace Cymevio.Scripting.Controls
{
    /// <summary>
    /// Utility methods that set up the scripting gui components.
    /// </summary>
    public class ScriptingGuiHelper
    {
        /// <summary>
        /// Scans for the syntax file with the given name in the SharedPath/SyntaxHighlights directory. If found the editor syntax highlighting will be 
        /// initialized with that file.
        /// </summary>
        /// <param name="ifsp">Framework Service Provider object</param>
        /// <param name="editor">Editor to be init with syntax highlighting</param>
        /// <param name="syntaxPath">Name of syntax highlighting file to search for.</param>
        public static void InitSyntaxHighlighting(IFrameworkServiceProvider ifsp, BaseNetScriptWorkControlWpf editor, string syntaxPath)
        {
            // syntaxPath is a file name relative to the SyntaxHighlights folder under SharedPath.
            string path = Path.Combine(ifsp.GetService<IApplicationService>().SharedPath, @"SyntaxHighlights\" + syntaxPath);

            // With no matching file the editor keeps its current highlighting and no error is
            // raised.
            if(File.Exists(path))
            {
                editor.InitSyntaxHighlighting(path);
            }
        }
        
        /// <summary>
        /// Requests the path for external applications by querying previously configured values stored in the IConfigService. If the value is not configured
        /// the BrowseExePathDialog will be used to allow the user to locate executable.
        /// </summary>
        public static string GetExepath(IFrameworkServiceProvider ifsp, IMessageService ims, string exeName, string foundExePath)
        {
            
            // The key is per program, e.g. exeName "Notepad" is stored under "NotepadExePath".
            string configName = exeName + "ExePath";
            
            IConfigService ics = ifsp.GetService<IConfigService>();
            
            string exePath = ics.GetValue(configName);

            // A missing key is compared to the empty string, and a stored path whose file has
            // since been moved or deleted is treated the same, so the user is asked again rather
            // than given a dead path.
            if(exePath == string.Empty || !File.Exists(exePath))
            {
                exePath = BrowseExePathDialog.Show(null, exeName, foundExePath, ims);
                
                // A cancelled or empty choice returns "" without saving, so nothing is overwritten
                // and the next call prompts once more.
                if(string.IsNullOrEmpty(exePath))
                {
                    return "";
                }
                
                ics.SetValue(configName, exePath);
            }

            return exePath;
        }
    }
}
