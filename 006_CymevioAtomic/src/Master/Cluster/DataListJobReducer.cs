/*
 * Sums the Value column of one partial result's KeyValueTable and adds that total to the reducer
 * context under the key Count.
 */
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using System.Data;

namespace Cymevio.Atomic.Master.Cluster
{
    public class DataListJobReducer : ReducerBase
    {
        public override void DoReduceWork(ReducerContext context, DataSet subResult)
        {
            // With no rows in the table, Count is 0.
            decimal totalCount = 0;
            foreach (DataRow row in subResult.Tables["KeyValueTable"].Rows)
            {
                // Unboxing throws unless each Value holds a decimal, so an int or DBNull fails;
                // for example, rows with 2 and 3 give Count 5.
                totalCount += (decimal)row["Value"];
            }
            context.AddKeyValue("Count", totalCount);
        }
    }
}
