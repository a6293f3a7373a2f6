/*
 * Finishes a data-list job by handing the reduced data set on, unchanged, as the job's result.
 */
using Cymevio.Atomic.Core;
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Atomic.Master.Cluster
{
    public class DataListJobFinalizer : FinalizerBase
    {
        public override void DoFinalWork(FinalizerContext context, DatabaseProvider dbprovider, IOutputService outService)
        {
            // Assigns the same DataSet reference rather than building a new one.
            context.ResultDataSet = context.ReduceDataSet;
        }
    }
}
