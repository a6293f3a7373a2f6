using System;
using System.IO;
using Cymevio.Common.Framework.Query;
using Cymevio.Common.Framework.Services;

namespace Cymevio.App.Shell.Controls
{
    /// <summary>
    /// State and paths of the running shell that the workbench needs: presentation mode, the
    /// error dialog, and the snippet, template and manual folders.
    /// </summary>
    public class MainAppManager
    {
        private readonly IMessageService ims;

        public MainAppManager(IMessageService ims)
        {
            this.ims = ims;
        }

        /// <summary>
        /// Slides mode: open tabs are reused instead of added.
        /// </summary>
        public bool PresentationMode { get; set; }

        public static string StartupPath
        {
            get { return System.Windows.Forms.Application.StartupPath; }
        }

        /// <summary>
        /// Folder of the user manual, ending with a separator.
        /// </summary>
        public static string UserManualPath
        {
            get { return StartupPath + Path.DirectorySeparatorChar; }
        }

        private static string TemplateFolder
        {
            get { return AppStart.appSettings != null ? AppStart.appSettings.GeneralSettings.TemplateFolder : Path.Combine(StartupPath, "Snippets"); }
        }

        /// <summary>
        /// A snippet of a query type, e.g. "Templates\SELECT\Top10.sql".
        /// </summary>
        public static string GetSnippetPath(QueryType qtype, string name)
        {
            return Path.Combine(TemplateFolder + Path.DirectorySeparatorChar + Cymevio.Database.Provider.EnumNames.FirstName(qtype), name);
        }

        public static string GetTemplatePath(string topPath, string folderPath)
        {
            return Path.Combine(TemplateFolder, topPath, folderPath);
        }

        public void ShowErrorDialog(Exception ex)
        {
            ims.ShowErrorDialog(ex);
        }
    }
}
