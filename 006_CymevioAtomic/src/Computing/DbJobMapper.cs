using System;
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Core.IO;
using System.Data;
using Cymevio.Database.Provider;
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
    public class DbJobMapper : MapperBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DbJobMapper));

        public override void DoMapWork(MapperContext context)
        {

            // Only the first table of the response is read.
            DataSet resultSourceData = GetDataSet(context.DataAsStream);

            DataTable sourceTable = resultSourceData.Tables[0];
            foreach (DataRow row in sourceTable.Rows)
            {
                var freight = (decimal)row["Freight"];
                // Rows with Freight below 100 are skipped; exactly 100 is kept. This cutoff
                // differs from the 1000 in DbJobMapper2.
                if (freight < 100) continue;
                // Every kept row is emitted under the same key "Freight", so all values group
                // together in the reduce phase.
                context.AddKeyValue("Freight", freight);

            }
        }
    }
}
