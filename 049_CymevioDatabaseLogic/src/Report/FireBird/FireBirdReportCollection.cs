/*
 * Builds the set of reports offered for Firebird: the constructor adds nine report objects, one of
 * each type, in the order shown, and keeps no other state.
 */
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class FireBirdReportCollection : ReportCollection 
    {
        public FireBirdReportCollection() 
        {
            this.Add(new FireBirdDatabaseReport());
            this.Add(new CallStackReport());
            this.Add(new IOReport());
            this.Add(new ProcessListReport());
            this.Add(new RecordStatsReport());
            this.Add(new StatementsReport());
            this.Add(new ActiveStatemenReport ());
            this.Add(new TransactionsReport());
            this.Add(new ClientInfoReport());
        }
    }
}
