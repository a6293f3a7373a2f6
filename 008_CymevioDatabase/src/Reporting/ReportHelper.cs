using System;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// Helper class that wraps the configuration of a report
    /// </summary>
    public class ReportHelper
    {

        /// <summary>
        /// Save stimulsoft report config settings to a particular file
        /// </summary>
        /// <param name="filePath">Path of the .sreconfig file to be saved</param>
        public static void SaveConfig(string filePath)
        {
            // Runs only while the engine reports no configuration loaded yet, so a second call
            // leaves the viewer and engine options as they were.
            if (StiConfig.IsAlreadyLoaded == false)
            {
                // Any failure while loading or saving is swallowed; the caller gets no sign that
                // the settings were not applied.
                try
                {
                    // Set before loading so a later default load or save uses this same path.
                    StiConfig.DefaultReportConfigPath = filePath;
                    if (File.Exists(filePath))
                    {
                        //config file already there (Stimulsoft optimization)
                        StiConfig.Load(filePath);
                    }

                    // These viewer defaults are applied after any file load, so they win over
                    // whatever the settings file holds.
                    StiOptions.Viewer.Windows.ShowOpenButton = false;
                    StiOptions.Viewer.Windows.ShowPageDesignButton = false;
                    StiOptions.Viewer.Windows.ShowPageDeleteButton = false;
                    StiOptions.Viewer.Windows.ShowPageNewButton = false;
                    StiOptions.Viewer.Windows.ShowBookmarksPanel = false;

                    // The compiled report gets only these assemblies as references, keeping other
                    // loaded libraries out of the generated report.
                    string[] referencedAssemblies = new string[] { "System.Dll",
                        "System.Drawing.Dll",
                        "System.Windows.Forms.Dll",
                        "System.Data.Dll",
                        "System.Xml.Dll",
                        "Stimulsoft.Controls.Dll",
                        "Stimulsoft.Base.Dll",
                        "Stimulsoft.Report.Dll" };

                    //if we don't configure this then a lot of unwanted .DLL's might be included in the compiled report and then it would need to be licensed (in v2011.4 and above)
                    StiOptions.Engine.ReferencedAssemblies = referencedAssemblies;

                    // Writes the file only when it did not exist, so an existing settings file is
                    // never overwritten with the defaults set above.
                    if (File.Exists(filePath) == false)
                    {
                        StiConfig.Save(filePath);
                    }
                }
                catch (Exception)
                {
                }
            }

        }
    }
}
