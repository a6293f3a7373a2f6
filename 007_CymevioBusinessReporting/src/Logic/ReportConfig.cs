/*
 * Sets process-wide Stimulsoft options: the license key, the GUI style, and a setup of viewer,
 * designer, export and compilation settings backed by one XML settings file. InitConfig first
 * points every settings path at that file and loads it if present. It then assigns its own values
 * on top, so these replace anything stored. Finally it saves the merged configuration back,
 * creating the folder when needed. A failure during setup is caught and not rethrown; options
 * already assigned stay in place.
 */
using System;
using System.IO;
using System.Drawing; 

using Stimulsoft.Base;

using Stimulsoft.Report;

namespace Cymevio.Business.Reporting.Logic
{
    public class ReportConfig
    {
        private static bool isSaved;

        public static void LoadLicense()
        {
            // Sets the key only when none is set yet, so a key assigned earlier is kept and
            // repeated calls change nothing.
            if (string.IsNullOrEmpty(StiLicense.Key))
            {
                StiLicense.Key = "YOUR_STIMULSOFT_LICENSE_KEY";
            }
        }

        /// <summary>
        /// Picks the first engine style whose name contains the given name or is contained in it;
        /// nothing changes when none matches.
        /// </summary>
        public static void SetGuiStyle(string style)
        {
            // Values are tried in enum declaration order and the first match wins. Matching is
            // case-insensitive and works in both directions, so the given name may be part of an
            // enum name or contain one.
            foreach (StiGlobalGuiStyle type in Enum.GetValues(typeof(StiGlobalGuiStyle)))
                if (type.ToString().IndexOf(style, StringComparison.OrdinalIgnoreCase) != -1 ||
                    style.IndexOf(type.ToString(), StringComparison.OrdinalIgnoreCase) != -1)
                {
                    StiOptions.Windows.GlobalGuiStyle = type;
                    break;
                }
        }

        public static void InitConfig(string settingsFile)
        {
            // Called outside the try block, so the license is set even when the rest of the setup
            // fails.
            LoadLicense();

            try
            {
                // Set custom path for settings
                StiOptions.Configuration.DefaultReportSettingsPath = settingsFile;
                StiOptions.Designer.DefaultDesignerConfigPath = settingsFile;
                StiOptions.Configuration.DefaultReportConfigPath = settingsFile;
                StiOptions.Designer.DefaultRibbonDesignerConfigPath = settingsFile;

                // Load settings if file exists
                if (File.Exists(settingsFile))
                {
                    try
                    {
                        // An unreadable or invalid file is ignored, and the values below still
                        // apply.
                        StiConfig.Load(settingsFile);
                    }
                    catch (Exception)
                    {

                    }
                }

                // These assignments come after StiConfig.Load, so they replace values read from
                // the file.
                StiOptions.Viewer.ViewerTitle = "Report Viewer";
                StiOptions.Designer.DesignerTitle = "Report Designer";

                StiOptions.Viewer.Windows.BackgroundColor = Color.WhiteSmoke;
                StiOptions.Designer.BackgroundColor = Color.WhiteSmoke;


                StiOptions.Viewer.Windows.ShowOpenButton = false;
                StiOptions.Viewer.Windows.ShowPageDesignButton = false;
                StiOptions.Viewer.Windows.ShowPageDeleteButton = false;
                StiOptions.Viewer.Windows.ShowPageNewButton = false;
                StiOptions.Viewer.Windows.ShowBookmarksPanel = false;
                StiOptions.Viewer.Windows.ShowSaveDocumentFileButton = false;
                StiOptions.Viewer.Windows.ShowSendEMailDocumentFileButton = false;

                StiOptions.Designer.CodeTabVisible = false;
                StiOptions.Designer.DontAskSaveReport = false;

                StiOptions.Designer.CodeTabVisible = false;
                StiOptions.Designer.DontAskSaveReport = false;

                StiOptions.Designer.MainMenu.ShowFileReportOpen = false;
                StiOptions.Designer.MainMenu.ShowFileReportNew = false;
                StiOptions.Designer.MainMenu.ShowFileReportSaveAs = false;
                StiOptions.Designer.MainMenu.ShowFilePageOpen = false;
                StiOptions.Designer.MainMenu.ShowFileReportSetup = false;
                StiOptions.Designer.Ribbon.ShowHelp = false;
                StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs = false;
                StiOptions.Designer.Ribbon.ShowMainMenuNew = false;
                StiOptions.Designer.Ribbon.ShowMainMenuClose = false;

                StiOptions.Designer.MainMenu.ShowFileReportOpen = false;
                StiOptions.Designer.MainMenu.ShowFileReportNew = false;
                StiOptions.Designer.MainMenu.ShowFileReportSaveAs = false;
                StiOptions.Designer.MainMenu.ShowFilePageOpen = false;
                StiOptions.Designer.MainMenu.ShowFileReportSetup = false;
                StiOptions.Designer.Ribbon.ShowHelp = false;
                StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs = false;
                StiOptions.Designer.Ribbon.ShowMainMenuNew = false;
                StiOptions.Designer.Ribbon.ShowMainMenuClose = false;
                StiOptions.Designer.CustomHelp.ShowCustomHelp = false;

                StiOptions.Engine.PrintIfDetailEmptyDefaultValue = true;     

                StiOptions.Designer.CodeTabVisible = false;
                StiOptions.Designer.DontAskSaveReport = false;
                StiOptions.Designer.Ribbon.ShowHelp = false; 

                // Localization files are looked up in a Localization folder under the
                // application's base directory.
                string path = AppDomain.CurrentDomain.BaseDirectory + "\\Localization";
                StiOptions.Configuration.DirectoryLocalization = path;

                StiOptions.Export.Word.RemoveEmptySpaceAtBottom = false;
                StiOptions.Export.OpenDocumentWriter.RemoveEmptySpaceAtBottom = false;
                StiOptions.Export.RichText.RemoveEmptySpaceAtBottom = false;

                // Fixes the GUI style on every start; SetGuiStyle can change it later.
                StiOptions.Windows.GlobalGuiStyle = StiGlobalGuiStyle.Office2013White;

                StiOptions.Viewer.Windows.ShowPageDesignButton = false;
                StiOptions.Viewer.Windows.ShowPageNewButton = false;
                StiOptions.Viewer.Windows.ShowPageDeleteButton = false;
                StiOptions.Viewer.Windows.ShowOpenButton = false;

                // Assemblies made available to report scripts at compile time, as used by Compile
                // in the view and export managers.
                StiOptions.Engine.ReferencedAssemblies = new string[] 
                {
                    "System.Dll",
                    "System.Drawing.Dll",
                    "System.Windows.Forms.Dll",
                    "System.Data.Dll",
                    "System.Xml.Dll", 
                    "Stimulsoft.Controls.Dll",
                    "Stimulsoft.Base.Dll",
                    "Stimulsoft.Report.Dll"
                };

                // save global settings
                string dirPath = Path.GetDirectoryName(settingsFile);
                // The settings folder may not exist on first run, so it is created before saving.
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

                // Writes the merged settings, including the values assigned above, back to the
                // same file.
                StiConfig.Save(settingsFile);
            }
            catch (Exception ex)
            {
                // Errors end the setup without reaching the caller.
                var msg = ex.Message;
            }
        }
    }
}
