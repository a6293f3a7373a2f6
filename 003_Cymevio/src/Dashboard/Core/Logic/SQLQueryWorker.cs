/*
 * Background job that runs the query text on the first provider in the ThreadInfo and completes
 * with the resulting DataTable. Progress is reported at 10 with a message, then at 100 with the
 * table as the state.
 */
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Dashboard.Core.Logic
{
    public class SQLQueryWorker : BaseVisualiserWorker, IVisualizerWorker
    {
        public SQLQueryWorker()
        {
            InitBackWorker();
        }

        protected override void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Take ThreadInfo from the work argument.
            ThreadInfo info = e.Argument as ThreadInfo;

            // An empty provider list throws ArgumentOutOfRangeException here, before the null
            // check is reached.
            var dbp = info.providerCol[0];
            if (dbp == null)
            {
                throw new System.Exception("Could not find the database provider.");
            }

            backWorker.ReportProgress(10, "Loading data...");

            System.Data.DataTable  dset =  dbp.ExecuteQuery(info.QueryText);

            backWorker.ReportProgress(100, dset);

            e.Result = dset;
        }
    }
}
