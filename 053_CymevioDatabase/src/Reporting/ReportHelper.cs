/*
 * Sets global options for the report engine. One method picks a GUI style by name; the other sets
 * the config path, hides viewer buttons and lists the assemblies the engine references.
 */
using System;
using Stimulsoft.Report;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    ///     Summary description for ReportHelper.
    /// </summary>
    public class ReportHelper
    {
        public static void SetGuiStyle(string style)
        {
            // Takes the first style, in enum order, whose name contains the style text or is
            // contained in it, ignoring case. If nothing matches, the current setting stays as it
            // is.
            foreach ( var type in Enum.GetValues(typeof(StiGlobalGuiStyle)) )
                if ( type.ToString().IndexOf(style, StringComparison.OrdinalIgnoreCase) != -1 ||
                     style.IndexOf(type.ToString(), StringComparison.OrdinalIgnoreCase) != -1 )
                {
                    StiOptions.Windows.GlobalGuiStyle = (StiGlobalGuiStyle) type;
                    break;
                }
        }

        public static void SaveConfig(string filePath)
        {
            // Any exception is caught and ignored, so settings after a failing assignment are left
            // unchanged.
            try
            {
                StiConfig.DefaultReportConfigPath = filePath;
                StiOptions.Viewer.Windows.ShowOpenButton = false;
                StiOptions.Viewer.Windows.ShowPageDesignButton = false;
                StiOptions.Viewer.Windows.ShowPageDeleteButton = false;
                StiOptions.Viewer.Windows.ShowPageNewButton = false;
                StiOptions.Viewer.Windows.ShowBookmarksPanel = false;

                StiOptions.Engine.ReferencedAssemblies = new[]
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
            }
            catch ( Exception )
            {
            } // try end catch
        } // end SaveConfig
    }
}
