/*
 * Holds query editor preferences as a serializable settings object: find dialog size, position and
 * options, display flags, output panel size and the editor font. The Font object is excluded from
 * XML, and FontArt and FontSize are stored in its place. Changing either of those rebuilds the
 * font, and assigning Font writes its name and size back, so the stored pair and the live font
 * stay in step. The constructor builds the font from the default family and size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Shared.Win.Editor
{
    [Serializable]
    public class QueryEditorSettings : BaseSettings
    {
        #region Fields

        /// <summary>
        /// Default size and position of the find dialog, in pixels.
        /// </summary>
        public int FindDialogHeight = 230;
        public int FindDialogLocationX = 500;
        public int FindDialogLocationY = 10;
        public int FindDialogWidth = 370;

        /// <summary>
        /// This default matches the special case in SetFont, so a new instance gets the generic
        /// monospace family.
        /// </summary>
        private string fontArt = "Courier New";

        private float fontSize = 10f;

        private int outputHeight = 330;
        private int outputWidth = 600;
        private List<string> searchText = new List<string>();

        public bool ShowEOLMarkers;

        public bool ShowLineNumbers = true;
        public bool ShowSpaces;
        public bool ShowTabs;

        private Font font = null;
        private bool matchCase;
        private bool matchWholeWord;
        private bool searchUp;
        private bool useRegularExpresions;
        private bool useWildCards;

        #endregion Fields

        #region CTOR

        public QueryEditorSettings()
        {
            SetFont();
        }

        #endregion CTOR

        #region Properties

        /// <summary>
        /// Not serialized; on load, the FontArt and FontSize setters rebuild the font instead.
        /// </summary>
        [XmlIgnore]
        public Font Font
        {
            get { return font; }
            // The assigned font is kept as it is, and only its name and size are copied out,
            // without calling SetFont.
            set
            {
                font = value;
                fontArt = font.Name;
                fontSize = font.Size;
            }
        }

        public string FontArt
        {
            get { return fontArt; }
            // Rebuilds the font at once; if that fails, the previous font remains.
            set
            {
                fontArt = value;
                SetFont();
            }
        }

        public float FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                SetFont();
            }
        }

        /// <summary>
        /// Get/Set the search string comming from the find textbox, so we can remeber it after closing the dialog
        /// </summary>
        [System.ComponentModel.Category("FindSettings")]
        [XmlIgnore]
        public List<string> SearchedTextCache
        {
            // Excluded from XML, so the list of searched strings lasts only as long as this
            // instance.
            get { return searchText; }
            set { searchText = value; }
        }

        [System.ComponentModel.Category("FindSettings")]
        public bool MatchCase
        {
            get { return matchCase; }
            set { matchCase = value; }
        }

        [System.ComponentModel.Category("FindSettings")]
        public bool MatchWholeWord
        {
            get { return matchWholeWord; }
            set { matchWholeWord = value; }
        }

        [System.ComponentModel.Category("FindSettings")]
        public bool SearchUp
        {
            get { return searchUp; }
            set { searchUp = value; }
        }

        [System.ComponentModel.Category("FindSettings")]
        public bool UseRegEx
        {
            get { return useRegularExpresions; }
            set { useRegularExpresions = value; }
        }

        [System.ComponentModel.Category("FindSettings")]
        public bool UseWildCards
        {
            get { return useWildCards; }
            set { useWildCards = value; }
        }

        /// <summary>
        /// Values are capped at 330 with no lower limit: 500 is stored as 330 and 200 is stored as
        /// 200.
        /// </summary>
        public int OutputHeight
        {
            get { return outputHeight; }
            set
            {
                if (value > 330)
                {
                    outputHeight = 330;
                }
                else
                {
                    outputHeight = value;
                }
            }
        }

        public int OutputWidth
        {
            get { return outputWidth; }
            set { outputWidth = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates a font from fontArt and fontSize. If creation throws, font keeps its previous
        /// value, which is null when this happens during construction.
        /// </summary>
        private void SetFont()
        {
            try
            {
                // "Courier New" maps to the generic monospace family at the stored fontSize.
                if (fontArt != "Courier New")
                {
                    font = new Font(fontArt, fontSize, FontStyle.Regular);
                }
                else
                {
                    font = new Font(FontFamily.GenericMonospace, fontSize);
                }
            }
            catch (Exception)
            {
                // Font family could not be loaded - Fail silently
            }
        }

        /// <summary>
        /// Builds the font only when none exists, using fontArt directly and without the Courier
        /// New special case.
        /// </summary>
        private Font GetFont()
        {
            if (font == null)
            {
                font = new Font(fontArt, fontSize, FontStyle.Regular);
            }

            return font;
        }

        #endregion Methods
    }
}
