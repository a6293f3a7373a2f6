// Stand-in for Stimulsoft.Report.StiOptions: the process-wide engine, viewer, designer and export settings.
using System.Drawing;

namespace Stimulsoft.Report
{
    public enum StiGlobalGuiStyle { Office2013White }

    public static class StiOptions
    {
        public static class Configuration
        {
            public static string DefaultReportSettingsPath { get; set; }
            public static string DefaultReportConfigPath { get; set; }
            public static string DirectoryLocalization { get; set; }
        }

        public static class Designer
        {
            public static string DefaultDesignerConfigPath { get; set; }
            public static string DefaultRibbonDesignerConfigPath { get; set; }
            public static string DesignerTitle { get; set; } = "Designer";
            public static Color BackgroundColor { get; set; } = SystemColors.Control;
            public static bool CodeTabVisible { get; set; } = true;
            public static bool DontAskSaveReport { get; set; }

            public static class MainMenu
            {
                public static bool ShowFileReportOpen { get; set; } = true;
                public static bool ShowFileReportNew { get; set; } = true;
                public static bool ShowFileReportSaveAs { get; set; } = true;
                public static bool ShowFilePageOpen { get; set; } = true;
                public static bool ShowFileReportSetup { get; set; } = true;
            }

            public static class Ribbon
            {
                public static bool ShowHelp { get; set; } = true;
                public static bool ShowMainMenuReportSaveAs { get; set; } = true;
                public static bool ShowMainMenuNew { get; set; } = true;
                public static bool ShowMainMenuClose { get; set; } = true;
            }

            public static class CustomHelp
            {
                public static bool ShowCustomHelp { get; set; } = true;
            }
        }

        public static class Viewer
        {
            public static string ViewerTitle { get; set; } = "Viewer";

            public static class Windows
            {
                public static Color BackgroundColor { get; set; } = SystemColors.ControlDark;
                public static bool ShowOpenButton { get; set; } = true;
                public static bool ShowPageDesignButton { get; set; } = true;
                public static bool ShowPageDeleteButton { get; set; } = true;
                public static bool ShowPageNewButton { get; set; } = true;
                public static bool ShowBookmarksPanel { get; set; } = true;
                public static bool ShowSaveDocumentFileButton { get; set; } = true;
                public static bool ShowSendEMailDocumentFileButton { get; set; } = true;
            }
        }

        public static class Engine
        {
            /// <summary>Default of StiDataBand.PrintIfDetailEmpty for new bands.</summary>
            public static bool PrintIfDetailEmptyDefaultValue { get; set; }
            public static string[] ReferencedAssemblies { get; set; }
        }

        public static class Export
        {
            public static class Word { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
            public static class OpenDocumentWriter { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
            public static class RichText { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
        }

        public static class Windows
        {
            public static StiGlobalGuiStyle GlobalGuiStyle { get; set; }
        }
    }
}
