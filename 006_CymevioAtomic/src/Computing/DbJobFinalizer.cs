/*
 * Completes a database job by handing the reducer's data set on as the final result, without
 * reading or changing any of its rows.
 */
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Core.IO;
using Cymevio.Atomic.Core;
using Cymevio.Database.Provider;


namespace Cymevio.Atomic.Computing
{
    public class DbJobFinalizer :  FinalizerBase
    {
        public override void DoFinalWork(FinalizerContext context, DatabaseProvider dbprovider, IOutputService outService)
        {
            context.ResultDataSet = context.ReduceDataSet;
        }
    }
}
