/*
 * Builds the list of MySQL reports (server, variables, status, process list and open tables) and
 * hands out one shared instance through GetCollection. That instance is created on the first
 * request, and its constructor fills it by calling InitReports.
 */
namespace Cymevio.Database.Logic.Report.MySql
{
    public class MySqlReportCollection : ReportCollection
    {
        private static MySqlReportCollection col;

        #region Constructors

        public MySqlReportCollection()
        {
            InitReports();
        }

        #endregion

        #region Public Static Methods

        static public MySqlReportCollection GetCollection()
        {
            if (col == null)
            {
                col = new MySqlReportCollection();
                return col;
            }
            else
            {
                return col;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds five report objects, creating new instances on every call.
        /// </summary>
        public void InitReports()
        {
            this.Add(new ServerReport());
            
            this.Add(new VeriablesReport());
            this.Add(new StatusReport());
            this.Add(new ProcessListReport());
            this.Add(new OpenTablesReport());
        }
        #endregion
    }
}
