/*
 * Returns the output of MySQL's SHOW CHARACTER SET as the only table of a new DataSet; the hint
 * object is not read, and the table keeps the name the provider gave it.
 */
using Cymevio.Database.Objects;
using System.Data;
using System.Data.Odbc;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class CharacterSetReport : ReportData
    {
        public CharacterSetReport()
        {
            ReportName = "Character Set Report";
            Description = "Reports all available character sets";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SHOW CHARACTER SET";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
