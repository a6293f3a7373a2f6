/*
 * Finishes the file job by passing the reduced data set on as the result.
 */
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Core.IO;
using Cymevio.Atomic.Core;
using Cymevio.Database.Provider;
using log4net;


namespace Cymevio.Atomic.Computing
{
    public class FileJobFinalizer : FinalizerBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FileJobFinalizer));

        public override void DoFinalWork(FinalizerContext context, DatabaseProvider dbprovider, IOutputService outService)
        {

            // Reads the total match count as a long from the first Result row, which must exist or
            // this line throws.
            var count = (long)context.ReduceDataSet.Tables["Result"].Rows[0]["count"];
            context.ResultDataSet = context.ReduceDataSet;
        }

    }
}
