/*
 * Builds a report DataSet from a Firebird query by copying every value into string columns. Each
 * "MON$" in a column name is replaced by a space and the result trimmed. Codes in a fixed set of
 * state and mode columns get their type name from RDB$TYPES added in brackets. GetReportDataSet
 * loads RDB$TYPES first, and GetFieldDesc depends on that. The RDB$TYPES table and the lookup
 * cache are static, so all callers share them and each is filled at most once per process.
 */
using System;
using System.Data;

using Cymevio.Common.Database;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using Cymevio.Common;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public static class FireBirdReportHelper
    {
        /// <summary>
        /// Stays null until LoadTypeTable runs; GetFieldDesc scans its rows, so it must be loaded
        /// first.
        /// </summary>
        static DataTable typeTable;

        public static void LoadTypeTable(DatabaseProvider provider)
        {
            // A table that is already loaded is reused, even for a different provider.
            if (typeTable != null)
                return ;
            string sqlCmd = "select * from RDB$TYPES";
            typeTable = provider.ExecuteSelect(sqlCmd);
        }


        /// <summary>
        /// Maps "field#code" to the resolved type name. Only successful lookups are stored, so a
        /// code with no match rescans the table on every call.
        /// </summary>
        static Dictionary<string, string> cacheList = new Dictionary<string, string>();
        private static string GetFieldDesc(string fieldName, string fieldType)
        {
            // For MON$STATE with code 1 the key is "MON$STATE#1".
            string key = fieldName + "#" + fieldType;
            if (cacheList.ContainsKey(key))
            {
                return cacheList[key];
            }
            foreach (DataRow dr in typeTable.Rows)
            {
                // Both sides are trimmed before comparing, so space-padded values from RDB$TYPES
                // still match.
                if (dr["RDB$FIELD_NAME"].ToString().Trim() == fieldName
                    && dr["RDB$TYPE"].ToString().Trim() == fieldType)
                {
                    string val = dr["RDB$TYPE_NAME"].ToString().Trim();
                    cacheList[key] = val;
                    return val;
                }
            }
            // When no row matches, the code itself comes back, so code 1 is shown as "1(1)".
            return fieldType;

        }

        public static DataSet GetReportDataSet(DatabaseProvider provider, string sqlCmd)
        {
            DataSet ds = new DataSet();

            LoadTypeTable(provider);

            DataTable srcTable = provider.ExecuteSelect(sqlCmd);

            DataTable newTable = new DataTable();
            CopyDataTable(srcTable, newTable);


            ds.Tables.Add(newTable);
            return ds;
        }

        public static string RemoveFieldName(string fieldName)
        {
            // "MON$STATE" becomes "STATE"; a "MON$" in the middle of a name leaves a space inside
            // it.
            return fieldName.Replace("MON$", " ").Trim();
        }
        public static void CopyDataTable(DataTable fromdt, DataTable todt)
        {
            // Columns are built only when the counts differ, which for an empty target means the
            // first call. They are all typed string because the values are decorated text.
            if (fromdt.Columns.Count != todt.Columns.Count)
            {
                todt.BeginInit();
                foreach (DataColumn col in fromdt.Columns)
                {
                    DataColumn newCol = new DataColumn(RemoveFieldName(col.ColumnName), typeof(string));
                    todt.Columns.Add(newCol);
                }
                todt.EndInit();
            }
            foreach (DataRow dr in fromdt.Rows)
            {

                DataRow newRow = todt.NewRow();
                // Target columns are matched to source columns by position, so both tables must
                // keep the same column order.
                for (int i = 0; i < todt.Columns.Count; i++)
                {
                    string val = dr[i].ToString().Trim();

                    string fieldName = fromdt.Columns[i].ColumnName;

                    // Only the listed columns get annotated, and the lookup uses the untrimmed
                    // value as the code. For example, code 1 whose RDB$TYPE_NAME is X is shown as
                    // "1(X)".
                    bool IsMode = IsStateOrMode(fieldName);
                    if (IsMode)
                    {
                        string flag = GetFieldDesc(fieldName, dr[i].ToString());
                        newRow[i] = val + "(" + flag.Trim() + ")";
                    }
                    else
                    {
                        newRow[i] = val;
                    }
                }
                todt.Rows.Add(newRow);
            }


        }

        /// <summary>
        /// 信息中有不是一一对应的字段信息,如MON$STAT_GROUP,MON$STATE等.
        /// </summary>
        private static bool IsStateOrMode(string columnName)
        {
            if (columnName == "MON$STAT_GROUP"
                || columnName == "MON$STATE"
                || columnName == "MON$ISOLATION_MODE"
                || columnName == "MON$BACKUP_STATE"
                || columnName == "MON$SHUTDOWN_MODE"
                || columnName == "MON$LOCK_TIMEOUT"
                )
                return true;
            else
                return false;
        }

    }
}
