/*
 * Runs OPTIMIZE, ANALYZE, CHECK or REPAIR TABLE for each listed table and gathers the result rows.
 * Each method appends every statement's result into one table via CopyDataTable and returns
 * ConvertDataTable(dt, false) of it. On any exception it shows the error dialog and returns null.
 * Statements that already ran stay applied, but their rows are dropped. An empty list runs nothing
 * and converts an empty table.
 */
using System.Collections.Generic;
using System.Data;
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.Maintenance {

    public class MySQLMaintenance {
        readonly IMessageService messageService;

        /// <summary>
        /// The service given here shows the error dialogs for all four operations.
        /// </summary>
        public MySQLMaintenance( IMessageService messageService ) {
            this.messageService = messageService;
        }

        public DataTable Optimize( DatabaseProvider provider, List<string> tableList ) {
            try {
                DataTable dt = new DataTable( "OptimizeTable" );
                foreach ( string table in tableList ) {
                    // Names go in verbatim: ["a", "b"] runs "OPTIMIZE TABLE a" and then "OPTIMIZE
                    // TABLE b". Any quoting a name needs must already be part of it.
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( "OPTIMIZE TABLE " + table ), dt );
                }
                return DataTableUtil.ConvertDataTable( dt, false );
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );
            }
            // This is reached only after the catch, so a null result always means an error dialog
            // was shown.
            return null;
        }

        public DataTable Analyze( DatabaseProvider provider, List<string> tableList ) {
            try {
                DataTable dt = new DataTable( "AnalyzeTable" );
                foreach ( string table in tableList ) {
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( "ANALYZE TABLE " + table ), dt );
                }
                return DataTableUtil.ConvertDataTable( dt, false );
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );
                
            }
            return null;
        }

        public DataTable Check( DatabaseProvider provider, List<string> tableList ) {
            try {
                DataTable dt = new DataTable( "CheckTable" );
                foreach ( string table in tableList ) {
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( "CHECK TABLE " + table ), dt );
                }
                return DataTableUtil.ConvertDataTable( dt, false );
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );
            }
            return null;
        }

        public DataTable Repair( DatabaseProvider provider, List<string> tableList ) {
            try {
                DataTable dt = new DataTable( "RepairTable" );
                foreach ( string table in tableList ) {
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( "REPAIR TABLE " + table ), dt );
                }
                return DataTableUtil.ConvertDataTable( dt,false );
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );
            }
            return null;
        }
    }
}
