/*
 * Runs the MySQL OPTIMIZE, ANALYZE, CHECK and REPAIR table statements one table at a time through
 * a database provider. Each method builds an empty named DataTable and appends each statement's
 * result rows with DataTableUtil.CopyDataTable. It then returns the merged table after passing it
 * through DataTableUtil.ConvertDataTable with false. An exception ends the loop at the failing
 * table and is shown through the injected message service. The method then returns null, so
 * callers must test for null rather than for an empty table.
 */
using System;
using System.Collections.Generic;

using System.Data;

using Cymevio.Framework.Services;

using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Cymevio.Common.SQL;

namespace Cymevio.Database.Logic.Maintenance
{
    public class MySQLMaintenance
    {
        /// <summary>
        /// All four methods report errors to this service. It is set only in the constructor.
        /// </summary>
        IMessageService messageService;

        public MySQLMaintenance(IMessageService messageService)
        {
            this.messageService = messageService;
        }

        public DataTable Optimize(DatabaseProvider provider, 
            List<string> tableList)
        {
            try
            {
                DataTable result = new DataTable("OptimizeTable");
                // An empty list sends nothing to the server and returns the converted empty table.
                foreach (string table in tableList)
                {
                    // The name goes into the statement text unchanged, so a name that needs
                    // quoting must arrive already quoted.
                    DataTable dt2 = provider.ExecuteSelect("OPTIMIZE TABLE " + table);
                    DataTableUtil.CopyDataTable(dt2, result);
                }

                return DataTableUtil.ConvertDataTable(result, false);
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                // Rows gathered from tables processed before the error are discarded along with
                // the partial table.
                return null;
            }
        }
        public DataTable Analyze(DatabaseProvider provider,
            List<string> tableList)
        {
            try
            {
                DataTable result = new DataTable("AnalyzeTable");
                foreach (string table in tableList)
                {
                    // Each table gets its own statement, so one table's failure stops all the
                    // tables after it in the list.
                    DataTable dt2 = provider.ExecuteSelect("ANALYZE TABLE " + table);
                    DataTableUtil.CopyDataTable(dt2, result);
                }

                return DataTableUtil.ConvertDataTable(result, false);
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                return null;
            }
        }
        public DataTable Check(DatabaseProvider provider,
            List<string> tableList)
        {
            try
            {
                DataTable result = new DataTable("CheckTable");
                foreach (string table in tableList)
                {
                    DataTable dt2 = provider.ExecuteSelect("CHECK TABLE " + table);
                    DataTableUtil.CopyDataTable(dt2, result);
                }
               
                return DataTableUtil.ConvertDataTable(result, false);
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                return null;
            }
        }
        public DataTable Repair(DatabaseProvider provider,
            List<string> tableList)
        {
            try
            {
                DataTable result = new DataTable("RepairTable");
                foreach (string table in tableList)
                {
                    DataTable dt2 = provider.ExecuteSelect("REPAIR TABLE " + table);
                    DataTableUtil.CopyDataTable(dt2, result);
                }

                return DataTableUtil.ConvertDataTable(result, false);
            }
            catch (Exception exc)
            {
                messageService.ShowErrorDialog(exc);
                return null;
            }
        }
    }
}
