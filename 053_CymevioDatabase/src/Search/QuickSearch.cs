namespace Cymevio.Database.Search
{
    using System;
    
    /// <summary>
    /// Text for a quick search.
    /// </summary>
    public class QuickSearch
    {
        #region global variables

        /// <summary>
        /// Backing field for SearchText.
        /// </summary>
        private string text = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Get / Set SearchText
        /// </summary>
        /// <value>A <see cref="System.String" /> object.</value>
        /// <returns> A <see cref="System.String" /> value. </returns>
        public string SearchText
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                // Splits on spaces and drops empty entries, e.g. "  a  b " gives {"a","b"}. A null
                // value throws. SearchTextArray stays null until this setter runs, and setting it
                // directly leaves text unchanged.
                this.SearchTextArray = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// Gets or sets SearchTextArray.
        /// </summary>
        public string[] SearchTextArray { get; set; }
        #endregion
    }
}
