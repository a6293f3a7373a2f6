/*
 * Holds general application settings as a serializable object: window size, style and colour,
 * language, schema-loading and paging limits, template folders and startup choices. Most values
 * are plain fields or auto-properties. ListView instead reads and writes VisMgr state,
 * ManagerSideWidth clamps its value, and AppColor maps one stored colour to another on read.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;
using DevComponents.DotNetBar;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Main.Visualizer;

namespace Cymevio.Database.Main.Data.Settings
{
    [Serializable]
    public class GeneralSettings : BaseSettings
	{
        public DateTime LastUpdateCheck { get; set; }
        public String AppColorSchema { get; set; }
        public string StandartAppStyle { get; set; }
        public eStyle AppStyle { get; set; }
        private Color appColor;
        public String AppLook { get; set; }
        public String Language { get; set; }
        public int AppWidth { get; set; }
        public int AppHeight { get; set; }
        public int NumberOfTablesToLoadSchema;
        public int LastSelectedDatabaseEngine;
        public Sorting ControlSorting;
        public string TemplateFolder;
        public string CodeTemplateFolder;

        public bool OpenLastProject;
        public bool OpenLastConnection;

        /// <summary>
        /// Not stored in the instance: reading returns VisMgr.CurrentListView as text, and writing
        /// passes the text to VisMgr.SetListView.
        /// </summary>
        public string ListView
        {
            get { return VisMgr.CurrentListView.ToString(); }
            set { VisMgr.SetListView(value.ToString()); }
        }

        private int sqlPagingCount;

        public int ExplorerWidth;
        public int ExplorerHeight;

        public int SqlPagingCount {
            get { return sqlPagingCount; }
            set { sqlPagingCount = value; }
        }

        private int managerSideWidth;

        /// <summary>
        /// Values above 300 are stored as 300, so 450 becomes 300 while 200 is kept; there is no
        /// lower bound.
        /// </summary>
        public int ManagerSideWidth {
            get { return managerSideWidth; }
            set
            {
                managerSideWidth = value;
                if (value > 300)
                    managerSideWidth = 300;
            }
        }

        public int SuperDataViewDockWidth;

        public Color AppColor
        {
            get {
                // A stored BurlyWood is replaced through the setter by the colour parsed from a
                // fixed hex string, so later reads return that colour.
                if (appColor == Color.BurlyWood)
                    AppColor = ToColor("ff2e28b0");

                return appColor;
            }
            set { appColor = value; }
        }

        /// <summary>
        /// Tries a known colour name first, then parses the text as 32-bit ARGB hex. For example,
        /// "ff0000ff" gives alpha 255, red 0, green 0, blue 255; the masks keep each byte even when
        /// the top bit makes argb negative. Text that fails to parse returns the unknown named
        /// colour from FromName.
        /// </summary>
        public Color ToColor(string thisValue)
        {
            Color color = Color.FromName(thisValue);
            if (!color.IsKnownColor)
            {
                try
                {
                    int argb = Convert.ToInt32(thisValue, 16);
                    color = Color.FromArgb((argb >> 24) & 0xff, (argb >> 16) & 0xff, (argb >> 8) & 0xff, argb & 0xff);
                }
                catch
                {
                }
            }

            return color;
        }
    }
}
