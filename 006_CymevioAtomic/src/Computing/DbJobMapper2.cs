using System;
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Core.IO;
using System.Data;
using System.Linq;
using log4net;


namespace Cymevio.Atomic.Computing
{
    /// <summary>
    /// THE DB client provides very sophisticated data
    /// from SQl server, so a Map has full access to the reponse (DataSet)
    ///
    /// The DataSet cane easily be turned into a Excel File;
    /// Also very cool  AND EASY!
    ///
    /// DataSet ds = (DataSet)context.DataAsStream;
    /// ds.WriteXml("test.xml");
    /// ds.WriteXmlSchema("test.xsd")
    ///
    /// To push data into the next phase you make use of the Context Object. This offers simple Methods to do so.
    /// One way of doing it is to push entire rows across - basically treating all columns as the context of the context.
    ///
    /// </summary>
    public class DbJobMapper2 : MapperBase
    {
        /// <summary>
        /// The logger is created under DbJobMapper, not DbJobMapper2, so its entries appear under
        /// that name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DbJobMapper));

        public override void DoMapWork(MapperContext context)
        {


            // Only the first table of the response is read; any further tables are ignored.
            DataTable freightTable = GetDataSet(context.DataAsStream).Tables[0];
            // Clone copies the schema but no rows, so the output table has the same columns as the
            // source and starts empty.
            var outputTable = freightTable.Clone();
            context.AddDataTable(outputTable);


            // select * from freightTable
            // where Freight >= 1000

            foreach (DataRow row in freightTable.Rows)
            {
                var freight = (decimal)row["Freight"];
                var criteria = 1000M;
                // Rows with Freight of 1000 or more are kept, so exactly 1000 passes. The cast to
                // decimal throws if Freight is DBNull or another type.
                if (!(freight < criteria))
                {
                    context.ImportRow(outputTable, row);
                }
            }
        }
    }
}
