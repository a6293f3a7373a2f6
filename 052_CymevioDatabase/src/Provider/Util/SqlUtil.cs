using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Util
{
    /// <summary>
    /// Helpers for connection strings, object names and paging.
    /// </summary>
    public class SqlUtil
    {
        private static readonly string[] SystemPrefixes = { "sqlite_", "MSys", "~TMP", "dtproperties", "sysdiagrams" };

        /// <summary>
        /// True for the engines' own bookkeeping tables, which the object lists leave out.
        /// </summary>
        public static bool FilterDBObject(string name)
        {
            return SystemPrefixes.Any(p => name.StartsWith(p, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The "key=value" parts of a connection string.
        /// </summary>
        public static string[] SplitToTokens(string conStr)
        {
            return (conStr ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The value of key among "key=value" parts (key matched without case, value trimmed of
        /// spaces and quotes), or "" when missing.
        /// </summary>
        public static string GetValue(string key, string[] items)
        {
            foreach (var item in items)
            {
                int eq = item.IndexOf('=');
                if (eq > 0 && item.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return item.Substring(eq + 1).Trim().Trim('"', '\'');
            }
            return string.Empty;
        }

        /// <summary>
        /// Files of a folder with one of the extensions given as ".a|.b".
        /// </summary>
        public static IEnumerable<string> GetFiles(string folder, string extensions)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new string[0];
            var exts = new HashSet<string>(extensions.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);
            return Directory.GetFiles(folder).Where(f => exts.Contains(Path.GetExtension(f))).OrderBy(f => f).ToList();
        }

        /// <summary>
        /// A name that is not a plain identifier, between double quotes.
        /// </summary>
        public static string NormalizeSqlName(string objectName)
        {
            if (Regex.IsMatch(objectName, @"^[A-Za-z_][\w.]*$") || objectName.StartsWith("\"") || objectName.StartsWith("["))
                return objectName;
            return "\"" + objectName.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The table after the first FROM of a query.
        /// </summary>
        public static string GetTableNameFromSqlCmd(string cmd)
        {
            var m = Regex.Match(cmd ?? string.Empty, @"\bfrom\s+([`""\[]?[\w.$]+[`""\]]?)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.Trim('`', '"', '[', ']') : string.Empty;
        }

        public static List<object> SliceList(List<object> list, int start, int count)
        {
            var from = Math.Max(0, start - 1);
            return list.Skip(from).Take(count).ToList();
        }

        /// <summary>
        /// Rows start..end (from 1) of a DataTable, in a copy named after the object.
        /// </summary>
        public static DataTable GetDataFromDataTable(DbObject dbo, DataTable dataToExport, int start, int end)
        {
            var copy = dataToExport.Clone();
            copy.TableName = dbo != null ? dbo.Name : dataToExport.TableName;
            for (int i = Math.Max(0, start - 1); i < Math.Min(end, dataToExport.Rows.Count); i++)
                copy.ImportRow(dataToExport.Rows[i]);
            return copy;
        }

        /// <summary>
        /// Pages of 5000 rows (start from 1, number of rows).
        /// </summary>
        public Dictionary<int, int> ComputeSelectSteps(DatabaseProvider provider, int rowCount)
        {
            return provider.ComputeSelectSteps(rowCount, 5000);
        }
    }
}
