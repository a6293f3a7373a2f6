using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Backup and restore. The base writes an engine-neutral backup: the tables' definitions as a
    /// script (schema file) and their rows as a DataSet XML file with its schema (data file);
    /// restoring creates the tables that are missing and inserts the rows with parameters.
    /// Engines with a backup of their own (SQL Server, SQLite, Firebird) override both.
    /// </summary>
    public abstract partial class DatabaseProvider
    {
        /// <summary>
        /// Backs up the database (the current one when databaseName is empty). schemaFile may be
        /// empty (no script); dataFile receives the data. withDrop writes DROP TABLE before each
        /// CREATE TABLE in the script.
        /// </summary>
        public virtual void BackupDatabase(IDbLogService log, string schemaFile, string dataFile, bool withDrop, string databaseName)
        {
            if (!string.IsNullOrEmpty(databaseName) && !string.Equals(databaseName, CurrentDatabaseName, StringComparison.Ordinal))
                ChangeDatabase(databaseName);
            var tables = GetDbObjects(DbObjectType.Table, CurrentDatabase, true).OfType<DbTable>().ToList();
            log?.Log(10, "Backing up " + tables.Count + " tables of " + CurrentDatabaseName + ".");
            if (!string.IsNullOrEmpty(schemaFile))
            {
                var script = new StringBuilder();
                foreach (var table in tables)
                {
                    if (withDrop)
                        script.AppendLine("DROP TABLE " + FullQualifiedName(table.Schema, table.Name) + ";");
                    script.AppendLine(GetTableDefinition(table).TrimEnd().TrimEnd(';') + ";");
                    script.AppendLine();
                }
                System.IO.File.WriteAllText(schemaFile, script.ToString(), Encoding.UTF8);
            }
            if (string.IsNullOrEmpty(dataFile))
                return;
            var data = new DataSet(CurrentDatabaseName.Length > 0 ? CurrentDatabaseName : "Database");
            int n = 0;
            foreach (var table in tables)
            {
                var rows = ExecuteQuery(table.Name, "SELECT * FROM " + FullQualifiedName(table.Schema, table.Name));
                rows.TableName = table.Name;
                data.Tables.Add(rows);
                n++;
                log?.Log(10 + 80 * n / Math.Max(1, tables.Count), table.Name + ": " + rows.Rows.Count + " rows.");
            }
            data.WriteXml(dataFile, XmlWriteMode.WriteSchema);
            log?.Log(100, "Backup written to " + dataFile + ".");
        }

        /// <summary>
        /// Restores a backup written by BackupDatabase into the target database (the current one
        /// when empty): missing tables are created from the backup's columns, then the rows are
        /// inserted.
        /// </summary>
        public virtual void RestoreDatabase(IDbLogService log, string backupFile, string targetDbName)
        {
            if (!string.IsNullOrEmpty(targetDbName) && !string.Equals(targetDbName, CurrentDatabaseName, StringComparison.Ordinal))
                ChangeDatabase(targetDbName);
            var data = new DataSet();
            data.ReadXml(backupFile, XmlReadMode.ReadSchema);
            var existing = new HashSet<string>(GetDbObjects(DbObjectType.Table, CurrentDatabase, true).Select(t => t.Name), StringComparer.OrdinalIgnoreCase);
            int n = 0;
            foreach (DataTable table in data.Tables)
            {
                n++;
                var step = 100 * n / Math.Max(1, data.Tables.Count);
                try
                {
                    if (!existing.Contains(table.TableName))
                        CreateTable(table.TableName, table);
                    long success = 0, errors = 0;
                    var messages = InsertDataTable(table, table.TableName, ref success, ref errors, -1);
                    if (errors > 0)
                        log?.LogError(step, table.TableName + ": " + errors + " rows failed. " + messages);
                    else
                        log?.Log(step, table.TableName + ": " + success + " rows restored.");
                }
                catch (Exception ex)
                {
                    log?.LogError(step, table.TableName + ": " + ex.Message);
                }
            }
        }
    }
}
