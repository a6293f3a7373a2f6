/*
 * Runs ANALYZE VERBOSE, VACUUM or REINDEX TABLE over a list of tables and appends each result into
 * one table. Any exception shows an error dialog and returns null, and statements already run stay
 * applied. Only DoAnalyze passes the gathered table through ConvertDataTable. DoVacuum and
 * DoReIndex return it as built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.Maintenance {

    public class PostgreMaintenance {
        public enum OperationTypes {
            VACUUM,
            ANALYZE,
            REINDEX
        }

        /// <summary>
        /// FULL and FREEZE are written by name as VACUUM keywords. None adds no keyword.
        /// </summary>
        public enum VacuumTypes {
            FULL,
            FREEZE,
            None
        }
        readonly IMessageService messageService;

        public PostgreMaintenance( IMessageService messageService ) {
            this.messageService = messageService;
        }

        public DataTable DoAnalyze(DatabaseProvider provider, List<string> tableList ) {
            try {
				DataTable dt = new DataTable("AnalyzeResult");
                foreach ( string table in tableList ) {
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( "ANALYZE VERBOSE " + table ), dt );
                }
                return DataTableUtil.ConvertDataTable(dt);
            } catch ( Exception ex ) {
                messageService.ShowErrorDialog( ex );
            }
            return null;
        }

        public DataTable DoVacuum(DatabaseProvider provider, VacuumTypes vacType, string analyze, List<string> tableList)
        {
            try {
                string vType = vacType.ToString();
                // Without this line, the enum name would appear as the word None inside the
                // statement.
                if ( vacType == VacuumTypes.None )
                    vType = "";
                DataTable dt = new DataTable( "VacuumResult" );
                foreach ( string table in tableList ) {
                    // The caller passes analyze as raw text. FULL with "ANALYZE" and table t gives
                    // "VACUUM FULL VERBOSE ANALYZE t ". None with "" gives "VACUUM  VERBOSE  t ",
                    // and the server ignores the extra spaces.
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( string.Format( "VACUUM {0} VERBOSE {1} {2} ", vType, analyze, table ) ), dt );
                }
                return dt;

            } catch ( Exception ex ) {
                messageService.ShowErrorDialog( ex );
            }
            return null;
        }


        public  DataTable DoReIndex(DatabaseProvider provider, List<string> tableList) {
            try {
                DataTable dt = new DataTable( "ReIndexResult" );
                foreach ( string table in tableList ) {
                    // Table t gives "REINDEX TABLE t ". Names go in exactly as given.
                    DataTableUtil.CopyDataTable( provider.ExecuteQuery( string.Format( "REINDEX TABLE {0} ", table ) ), dt );
                }
                return dt;
            } catch ( Exception ex ) {
                messageService.ShowErrorDialog( ex );
            }
            return null;
        }
    }
}
