/*
 * Shared engine of the Firebird monitoring reports. It runs a query, copies the result into a
 * table whose columns are all text and whose names lose the MON$ prefix, and appends a type name
 * from RDB$TYPES to state and mode columns. Both the RDB$TYPES table and the looked-up
 * descriptions are cached statically for the whole process. The first provider to load them fixes
 * the data for every later call.
 */
using System.Data;
using System.Collections.Generic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public static class FireBirdReportHelper
    {
        #region LoadTypeTable
        /// <summary>
        /// Loaded once and never refreshed, so later providers reuse the first provider's RDB$TYPES
        /// rows.
        /// </summary>
        static DataTable typeTable =null;
        public static void LoadTypeTable(DatabaseProvider provider)
        {
            if (typeTable != null)
                return;
            string sqlString = "select * from RDB$TYPES";
            typeTable = provider.ExecuteQuery(sqlString);
        }
        #endregion
        #region GetFieldDesc

        /// <summary>
        /// Maps field name and raw value, as in "MON$STATE#1", to the matched type name; values
        /// with no match are not cached.
        /// </summary>
        static Dictionary<string, string> cacheList = new Dictionary<string, string>();
        private static string GetFieldDesc(DatabaseProvider provider, string fieldName, string fieldType)
        {
            if (typeTable == null)
                LoadTypeTable(provider);
            string key = fieldName + "#" + fieldType;
            if (cacheList.ContainsKey(key))
            {
                return cacheList[key];
            }

            // Linear scan with trimmed comparison, since the RDB$ text columns can carry trailing
            // padding.
            foreach(DataRow row in typeTable.Rows)
                if (row["RDB$FIELD_NAME"].ToString().Trim() == fieldName && row["RDB$TYPE"].ToString().Trim() == fieldType)
                {
                    var o= row["RDB$TYPE_NAME"].ToString().Trim();
                    cacheList[key] = o;
                    return o;
                }
            // With no match, the raw value itself comes back as the description.
            return fieldType;
        }
        #endregion

        #region GetReportDataSet
        public static DataSet GetReportDataSet(DatabaseProvider provider, string sqlCmd)
        {
            DataSet ds = new DataSet();
            // Loading the type table first lets GetFieldDesc work during the copy.
            LoadTypeTable(provider);
            DataTable rawTable = provider.ExecuteQuery(sqlCmd);
            DataTable finalTable = new DataTable();

            CopyDataTable(provider, rawTable, finalTable);
            ds.Tables.Add(finalTable);

            return ds;
        }
        #endregion

        #region RemoveFieldName
        /// <summary>
        /// Example: "MON$USER" becomes "USER"; a name without the prefix is only trimmed.
        /// </summary>
        public static string RemoveFieldName(string fieldName)
        {
            return fieldName.Replace("MON$", " ").Trim();
        }
        #endregion
        #region CopyDataTable
        /// <summary>
        /// With a null provider, GetFieldDesc works only if the type table was already loaded by an
        /// earlier call that had a provider.
        /// </summary>
        public static void CopyDataTable(DataTable fromdt, DataTable todt) { CopyDataTable(null, fromdt, todt); }
        public static void CopyDataTable(DatabaseProvider provider, DataTable fromdt, DataTable todt)
        {
            // Columns are added only when the counts differ, as for a fresh empty target. A target
            // with the same count keeps its own columns, matched by position.
            if (fromdt.Columns.Count != todt.Columns.Count)
            {
                todt.BeginInit();
                foreach (DataColumn column in fromdt.Columns)
                {
                    DataColumn col = new DataColumn(RemoveFieldName(column.ColumnName), typeof(string));
                    todt.Columns.Add(col);
                }
                todt.EndInit();
            }
            foreach (DataRow fromDR in fromdt.Rows)
            {
                DataRow toDR = todt.NewRow();
                for (int i = 0; i < todt.Columns.Count; i++)
                {
                    // Each value becomes trimmed text, and DBNull becomes an empty string.
                    string fieldValue = fromDR[i].ToString().Trim();
                    string fieldName = fromdt.Columns[i].ColumnName;
                    bool isStateOrMode = IsStateOrMode(fieldName);
                    if (isStateOrMode)
                    {
                        // Example: a state value v shows as "v(desc)", or "v(v)" when RDB$TYPES
                        // has no match.
                        string desc = GetFieldDesc(provider, fieldName, fromDR[i].ToString());
                        toDR[i] = fieldValue + "(" + desc.Trim() + ")";
                    }
                    else
                    {
                        toDR[i] = fieldValue;
                    }
                }
                todt.Rows.Add(toDR);
            }

        }

        /// <summary>
        /// Only these six exact column names, with their MON$ prefix, get the type lookup.
        /// </summary>
        private static bool IsStateOrMode(string columnName)
        {
            if (columnName == "MON$STAT_GROUP" || columnName == "MON$STATE"
                || columnName == "MON$ISOLATION_MODE" || columnName == "MON$BACKUP_STATE" 
                || columnName == "MON$SHUTDOWN_MODE" || columnName == "MON$LOCK_TIMEOUT" )
                return true;
            return false;
        }
        #endregion
    }
}
