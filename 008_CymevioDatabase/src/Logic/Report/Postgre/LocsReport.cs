/*
 * Returns the server's current locks as a single-table DataSet. It runs a fixed query over the
 * PostgreSQL pg_locks system view through the provider and adds the resulting table unchanged;
 * hintobj is not used.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre {
    public class LocsReport : ReportData {
        public LocsReport() {
            ReportName = "Locks Reports ";
            Description = "Provides access to information about the locks held by open transactions within the server.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            var ds= new DataSet();
            var query = "select * from pg_locks"; 
            var dt= provider.ExecuteQuery(query);
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
