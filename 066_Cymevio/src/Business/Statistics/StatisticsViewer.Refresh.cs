namespace Cymevio.Business.Statistics
{
    public partial class StatisticsViewer
    {
        /// <summary>
        /// Recomputes the statistics of the table last bound.
        /// </summary>
        public void BindData()
        {
            BindData(table);
        }
    }
}
