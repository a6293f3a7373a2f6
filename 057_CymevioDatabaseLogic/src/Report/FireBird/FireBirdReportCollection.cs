/*
 * Builds the list of Firebird reports and hands out one shared instance through GetCollection. The
 * constructor fills the list by calling InitReports.
 */
namespace Cymevio.Database.Logic.Report.FireBird
{
    public class FireBirdReportCollection : ReportCollection
    {
        private static FireBirdReportCollection col;

        #region Constructors

        public FireBirdReportCollection()
        {
            InitReports();
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance afterwards.
        /// The public constructor still allows separate instances to be created.
        /// </summary>
        public static FireBirdReportCollection GetCollection()
        {
            if (col == null)
            {
                col = new FireBirdReportCollection();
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
        /// Adds nine report objects, creating new instances each time it is called.
        /// </summary>
        public void InitReports()
        {
            Add(new FireBirdDatabaseReport());
            Add(new CallStackReport());
            Add(new IOReport());
            Add(new ProcessListReport());
            Add(new RecordStatsReport());
            Add(new StatementsReport());
            Add(new ActiveStatemenReport());
            Add(new TransactionsReport());
            Add(new ClientInfoReport());
        }
        #endregion
    }
}
