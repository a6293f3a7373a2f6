/*
 * Runs the PostgreSQL VACUUM, ANALYZE and REINDEX statements table by table through a database
 * provider. Each statement's result rows are appended into one table per call. Errors are caught,
 * shown through the injected message service and turned into a null return. Only DoAnalyze passes
 * the merged table through DataTableUtil.ConvertDataTable. DoVacuum and DoReIndex return the
 * merged table as it was built.
 */
using System;
using System.Collections.Generic;

using System.Data;

using Cymevio.Framework.Services;

using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Maintenance
{
    public class PostgreMaintenance
    {
        IMessageService messageService;

        public enum OperationTypes
        {
            VACUUM,
            ANALYZE,
            REINDEX,
        }

        /// <summary>
        /// FULL and FREEZE are written into the VACUUM statement under their member names, so
        /// renaming a member changes the SQL that is sent.
        /// </summary>
        public enum VacuumTypes
        {
            FULL,
            FREEZE,
            None
        }

        public PostgreMaintenance(IMessageService messageService)
        {
            this.messageService = messageService;
        }

        public DataTable DoAnalyze(DatabaseProvider provider,
            List<string> tableList)
        {
            try
            {
                DataTable result = new DataTable("AnalyzeResult");
                foreach (string table in tableList)
                {
                    DataTable dt2 = provider.ExecuteSelect("ANALYZE VERBOSE " + table);
                    DataTableUtil.CopyDataTable(dt2, result);
                }

                return DataTableUtil.ConvertDataTable(result);
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                return null;
            }
        }

        /// <summary>
        /// analyze is inserted as raw text between VERBOSE and the table name, so it must be empty
        /// or a keyword that PostgreSQL accepts in that position.
        /// </summary>
        public DataTable DoVacuum(DatabaseProvider provider, 
            VacuumTypes vacType, string analyze, List<string> tableList)
        {
            try
            {
                string vacuumType = vacType.ToString();
                // None stands for a plain VACUUM, so its name must not reach the statement.
                if (vacType == VacuumTypes.None)
                    vacuumType = "";

                DataTable result = new DataTable("VacuumResult");
                foreach (string table in tableList)
                {
                    // With FULL, "ANALYZE" and the table orders this gives "VACUUM FULL VERBOSE
                    // ANALYZE orders ". With None and an empty analyze it gives "VACUUM  VERBOSE
                    // orders ", where the extra spaces are harmless.
                    string cmd = string.Format("VACUUM {0} VERBOSE {1} {2} ", vacuumType, analyze, table);
                    DataTable dt2 = provider.ExecuteSelect(cmd);
                    DataTableUtil.CopyDataTable(dt2, result);
                }

                return result;
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                return null;
            }
        }

        public DataTable DoReIndex(DatabaseProvider provider,
            List<string> tableList)
        {
            try
            {
                DataTable result = new DataTable("ReIndexResult");
                foreach (string table in tableList)
                {
                    // For the table orders the statement is "REINDEX TABLE orders ". Each table is
                    // rebuilt in a separate statement.
                    string cmd = string.Format("REINDEX TABLE {0} ", table);
                    DataTable dt2 = provider.ExecuteSelect(cmd);
                    DataTableUtil.CopyDataTable(dt2, result);
                }

                return result;
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                return null;
            }
        }
    }
}
