/*
 * Adds every count value in the sub-result's tables to the running total kept in the first row of
 * the context's Result table.
 */
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using System.Data;
using log4net;

namespace Cymevio.Atomic.Computing
{
    public class FileJobReducer : ReducerBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FileJobReducer));

        public override void DoReduceWork(ReducerContext context, DataSet subResult)
        {

            long sum;
            // take it from context
            DataTable resultTable = context.ResultDataSet.Tables["Result"];
            sum = (long)resultTable.Rows[0]["count"];


            foreach (DataTable table in subResult.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Example: a stored total of 2 and sub-result rows of 3 and 5 leave 10 in the
                    // Result row.
                    var d = (long)row["count"];
                    sum = sum + d;
                }
            }
            resultTable.Rows[0]["count"] = sum;

        }
    }
}
