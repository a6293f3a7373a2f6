/*
 * Holds the shell's serializable general settings: window size, explorer and side bar layout,
 * colour scheme and style, language, workspace and template folders, SQL paging size and startup
 * options. Defaults come from the field and property initialisers, and most properties just read
 * and write their backing field. The data view dock width setter limits its value, and ToColor
 * turns a colour name or hex ARGB text into a Color.
 */
using System;
using System.Drawing;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.App.Shell.Logic
{
    [Serializable]
    public class GeneralSettings : BaseSettings
    {
        private string _AppColorSchema     = "Blue";
        private string _DockStyle          = "Left";
        private Color  appColor            = Color.BurlyWood;
        private int    appHeight           = 800;
        private int    appWidth            = 900;
        private int    explorerWidth       = 300;
        private string language            = "en";
        /// <summary>
        /// DateTime.MinValue compares earlier than any real timestamp stored here later.
        /// </summary>
        private DateTime lastUpdateCheck         = DateTime.MinValue;
        private string lv                  = "Detail";
        private bool   openLastProject     = true;
        /// <summary>
        /// Backing field of SqlPagingCount, default 500.
        /// </summary>
        private int    pagingCount         = 500;
        private string standartAppStyle    = "Office2007";
        private int    superDataViewDockWidth = 300;
        private string templateFolder      = string.Empty;
        private string workspace           = string.Empty;

        public GeneralSettings()
        {
        }

        public string Workspace
        {
            get => workspace;
            set => workspace = value;
        }

        public string TemplateFolder
        {
            get { return templateFolder; }
            set { templateFolder = value; }
        }

        public DateTime LastUpdateCheck
        {
            get => lastUpdateCheck;
            set => lastUpdateCheck = value;
        }

        /// <summary>
        /// Values above 500 are replaced by 300: setting 650 stores 300, while 500 or anything
        /// smaller, negatives included, is kept as given.
        /// </summary>
        public int SuperDataViewDockWidth
        {
            get => superDataViewDockWidth;
            set
            {
                superDataViewDockWidth = value;
                if (value > 500)
                {
                    superDataViewDockWidth = 300;
                }
            }
        }

        public bool ViewLeftSideBar { get; set; } = true;
        public bool ViewDbExplorer { get; set; }
        public bool ViewProjectExplorer { get; set; }
        public int ExplorerWidth
        {
            get => explorerWidth;
            set => explorerWidth = value;
        }
        public int LeftDockingWidth { get; set; } = 350;
        public string AppColorSchema
        {
            get => _AppColorSchema;
            set => _AppColorSchema = value;
        }

        public string StandartAppStyle
        {
            get => standartAppStyle;
            set => standartAppStyle = value;
        }


        public string DockStyle
        {
            get => _DockStyle;
            set => _DockStyle = value;
        }

        public bool OpenLastConnection;

        public bool CustomAppColor
        {
            get => _CustomAppColor;
            set => _CustomAppColor = value;
        }

        public string Language
        {
            get => language;
            set => language = value;
        }

        private bool useMobileView;
        public bool UseMobileView
        {
            get => useMobileView;
            set => useMobileView = value;
        }
        public bool OpenLastProject
        {
            get => openLastProject;
            set => openLastProject = value;
        }

        public int AppWidth
        {
            get => appWidth;
            set => appWidth = value;
        }

        public int AppHeight
        {
            get => appHeight;
            set => appHeight = value;
        }


        public string ListView
        {
            get { return "Detail"; }
            set => lv = value;
        }

        private bool _CustomAppColor;

        public int SqlPagingCount
        {
            get => pagingCount;
            set => pagingCount = value;
        }

        /// <summary>
        /// A known colour name such as "Red" is used directly. Otherwise the text is parsed as a
        /// hexadecimal ARGB integer: "80FF0000" gives alpha 128, red 255, green 0, blue 0, and a
        /// six-digit value such as "00FF00" gives alpha 0. Text that is neither returns the unknown
        /// named colour from Color.FromName, because the parse error is swallowed.
        /// </summary>
        public Color ToColor(string thisValue)
        {
            Color thisColor = Color.FromName(thisValue);
            if (!thisColor.IsKnownColor)
            {
                try
                {
                    // Eight digits above 7FFFFFFF become a negative int, but masking each shifted
                    // byte with 0xFF still gives the right channels: "FF0000FF" yields alpha 255
                    // and blue 255.
                    var value = Convert.ToInt32(thisValue, 16);
                    thisColor = Color.FromArgb(
                        (value >> 24) & 0xFF,
                        (value >> 16) & 0xFF,
                        (value >> 8) & 0xFF,
                        value & 0xFF);
                }
                catch
                {
                }
            }
            return thisColor;
        }
    }
}
