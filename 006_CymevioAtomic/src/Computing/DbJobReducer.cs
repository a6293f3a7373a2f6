/*
 * Folds one sub-result into a running row count kept in the first row of the result set's Result
 * table, adding one for every row of every sub-result table.
 */
using System.Data;
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Core.IO;
using Cymevio.Atomic.Core;
using Cymevio.Database.Provider;
using log4net;

namespace Cymevio.Atomic.Computing
{
    public class DbJobReducer : ReducerBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DbJobReducer));

        public override void DoReduceWork(ReducerContext context, DataSet subResult)
        {

            DataTable resultTable= context.ResultDataSet.Tables["Result"];

            // The Result table must already hold a row with the running total before any
            // sub-result is folded in.
            int count = (int)resultTable.Rows[0]["count"];

            foreach (DataTable table in subResult.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    count++;
                }
            }
            resultTable.Rows[0]["count"] = count;

        }


    }
}
