/*
 * Counts how often the word hello appears in one chunk of file data and emits that number as the
 * single row of a table named Result.
 */
using Cymevio.Atomic.Core.Base;
using Cymevio.Atomic.Core.Data;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using log4net;

namespace Cymevio.Atomic.Computing
{
    public class FileJobMapper : MapperBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FileJobMapper));

        public override void DoMapWork(MapperContext context)
        {
            // The input must be a MemoryStream; ToArray decodes its whole buffer whatever the
            // stream's position.
            MemoryStream ss = (MemoryStream)context.DataAsStream;

            string data = Encoding.UTF8.GetString(ss.ToArray());
            // Word boundaries mean "hellos" or "sayhello" don't match, and matching is
            // case-sensitive, so "Hello" isn't counted.
            string pattern = @"\bhello\b";

            var matchCount = Regex.Matches(data, pattern).Count;

            DataTable resultTable = new DataTable("Result");
            resultTable.Columns.Add("count", typeof(long));
            // MapResultSet
            context.AddDataTable(resultTable);
            // emitRow
            DataRow row = resultTable.NewRow();
            row["count"] = matchCount;
            context.EmitRow(resultTable, row);

        }
    }
}
