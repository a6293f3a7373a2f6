namespace Cymevio.Common.Office.Excel
{
    /// <summary>
    /// A sheet written into a running Excel instance.
    /// </summary>
    public class Worksheet
    {
        private readonly dynamic application;

        public Worksheet(object application)
        {
            this.application = application;
        }

        /// <summary>
        /// Shows or hides the Excel window that holds the sheet.
        /// </summary>
        public bool IsApplicationVisible
        {
            get { return application.Visible; }
            set { application.Visible = value; }
        }
    }
}
