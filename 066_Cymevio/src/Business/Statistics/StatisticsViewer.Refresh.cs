namespace Cymevio.Business.Statistics
{
    public partial class StatisticsViewer
    {
        /// <summary>
        /// Recomputes the statistics of the table last bound (035's viewer refreshed this way).
        /// </summary>
        public void BindData()
        {
            BindData(table);
        }
    }
}
