/*
 * Loads query results from a DatabaseProvider into ADO.NET DataSets named MainDataSet. One
 * overload reads whole tables by name, another runs a collection of query infos and collects
 * per-query errors, and GetDataTable runs a single query. Both DataSets have constraint
 * enforcement turned off, and EndInit runs in a finally block even when loading fails.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Cymevio.Analytics.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Util;
using NQueryInfoCollection = Cymevio.Analytics.Dashboard.Core.Data.NQueryInfoCollection;

namespace Cymevio.Analytics.Dashboard.Core.Logic
{
    public class DataProvider
    {
        public DataProvider()
        {
        }

        public List<DataSet> GetDataSet(DatabaseProvider provider, List<string> tableList, bool demo, out string errorMsg)
        {
            var dataSetList = new List<DataSet>();
            DataSet ds = new DataSet("MainDataSet");
            ds.EnforceConstraints = false;
            ds.BeginInit();
            errorMsg = string.Empty;
            try
            {
                foreach (var table in tableList)
                {
                    // Empty or null names are skipped; any other failure propagates and leaves
                    // errorMsg empty.
                    if (!string.IsNullOrEmpty(table))
                    {
                        var tableName    = SqlUtil.NormalizeSqlName(table);
                        // Passes null as the DbBaseData argument, cast so that the right
                        // GetSelectCmd overload is chosen.
                        var selectCmd    = provider.GetSelectCmd(tableName, (DbBaseData)null);
                        var dataTable    = provider.ExecuteSelect(tableName, selectCmd);
                        ds.Tables.Add(dataTable);
                    }
                }
            }
            finally
            {
                ds.EndInit();
            }

            // The result list holds exactly one DataSet.
            dataSetList.Add(ds);

            return dataSetList;
        }

        public DataSet GetDataSet(DatabaseProvider provider, NQueryInfoCollection queries, bool demo, out string errorMsg)
        {
            DataSet ds = new DataSet("MainDataSet");
            ds.EnforceConstraints = false;
            ds.BeginInit();
            errorMsg = string.Empty;
            try
            {
                foreach (NQueryInfo info in queries)
                {
                    // Each query runs in its own try block, so a failure, including a duplicate
                    // table name, only appends its message and the rest still run. Two failures
                    // give " first second".
                    try
                    {
                        var tableName  = SqlUtil.NormalizeSqlName(info.ObjectName);
                        var dataTable  = provider.ExecuteSelect(tableName, info.QueryTextWithParam);
                        ds.Tables.Add(dataTable);
                    }
                    catch (Exception ex)
                    {
                        errorMsg += " " + ex.Message;
                    }

                }
            }
            finally
            {
                ds.EndInit();
            }

            return ds;
        }

        public DataTable GetDataTable(DatabaseProvider provider, string queryCmd,string tableName, bool demo, out string errorMsg)
        {
            errorMsg = string.Empty;
            return provider.ExecuteSelect(tableName, queryCmd);
        }
    }
}
