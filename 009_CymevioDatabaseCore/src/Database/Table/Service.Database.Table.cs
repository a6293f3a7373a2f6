/*
 * Turns table and column edits into provider-specific SQL and runs it through the inherited
 * provider field. Success and failure are reported through an IMessageService. AlterTable compares
 * two TableData snapshots by column Identity. It first renames the table, then for each matched
 * column renames, retypes, changes nullability or default and primary key, then adds unmatched new
 * columns, and only then drops current columns that have no match. The Get...Command methods
 * switch on ProviderType to build each statement. The public wrappers such as AddColumnData,
 * AlterColumnData, DropColumnData, CopyTable, DeleteData and the relation methods each run one
 * operation, catch any exception and show it instead of rethrowing.
 */
using System;
using Cymevio.Common.Framework.Base;
using System.Linq;
using Cymevio.Database.Provider.Data.Database;
using System.Collections.Generic;
using Cymevio.Database.Core.Table;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database.Table
{
    /// <summary>
    /// Manager Of Table
    /// </summary>
    public class TableManager : BaseDbObjectManager
    {

        private const string tableBegin = "CREATE TABLE {0} (\n{1});";
        private const string foreignKey = "FOREIGN KEY ({0}) REFERENCES {1}({2}),\n";


        /// <summary>
        /// Composite-format templates grouped by operation. {0} is the table name and {1} the
        /// column (the current name in the rename templates). The remaining slots take the type,
        /// the new name or the null/default suffix, depending on the template.
        /// </summary>
        private const string mysqlAlterColumnType = "ALTER TABLE {0} CHANGE {1} {2} {3}";
        private const string postgreAlterColumnType = "ALTER TABLE {0} ALTER COLUMN {1} TYPE {2} ";
        private const string firebirdAlterColumnType = "ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ";
        private const string defaultAlterColumnType = "ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ";
        private const string oracleAlterColumnType = "ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ";
        private const string informixAlterColumnType = "ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ";
        private const string sqlserverAlterColumnType = "ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ";

        private const string postgreAlterNotNull = "ALTER TABLE {0} ALTER COLUMN {1} SET NOT {2} ";
        private const string oracleAlterNotNull = "ALTER TABLE {0} MODIFY {1} {2} ";
        private const string sqlserverAlterNotNull = "ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ";
        private const string defaultAlterNotNull = "ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ";

        private const string ingresDropColumn = "ALTER TABLE {0} DROP COLUMN {1} RESTRICT";
        private const string defaultDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        private const string mysqlDropColumn = "ALTER TABLE {0} DROP {1}";
        private const string firebirdDropColumn = "ALTER TABLE {0} DROP {1}";
        private const string postgreDropColumn = "ALTER TABLE {0} DROP COLUMN {1} RESTRICT";
        private const string oracleDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        private const string informixDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        private const string sqlserverDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";

        private const string mysqlAlterColumn = "ALTER TABLE {0} CHANGE {1} {2} {3} {4}";
        private const string firebirdAlterColumn = "ALTER TABLE {0} ALTER COLUMN {1}  TO {2}";
        private const string oracleAlterColumn = "ALTER TABLE {0} RENAME COLUMN {1}  TO {2}";
        private const string postgresdAlterColumn = "ALTER TABLE {0} RENAME COLUMN {1}  TO {2}";

        private const string mysqlAddColumn = "ALTER TABLE {0} ADD {1} {2} {3}";
        private const string informixAddColumn = "ALTER TABLE {0} ADD {1} {2} {3}";
        private const string firebirdAddColumn = "ALTER TABLE {0} ADD {1} {2}";
        private const string postgreAddColumn = "ALTER TABLE {0} ADD COLUMN {1} {2} {3}";
        private const string defaultAddColumn = "ALTER TABLE {0} ADD {1} {2} {3}";
        /// <summary>
        /// Localized success messages. editMsg is formatted with the table name and newMsg with an
        /// empty string.
        /// </summary>
        private readonly string editMsg = Localized.TableEditMsg;
        private readonly string newMsg = Localized.TableCreatedMsg;
        private readonly string dropMsg = Localized.TableDeletedMsg;
        /// <summary>
        /// Assigned only by the two-argument constructor, and read by every method that shows a
        /// dialog.
        /// </summary>
        private IMessageService ims;

        /// <summary>
        /// Leaves ims unassigned, so methods that report through it need the other constructor.
        /// </summary>
        public TableManager()
        {
        }

        /// <summary>
        /// dialect becomes the inherited provider. It is used by every method except those that
        /// take their own provider argument.
        /// </summary>
        public TableManager(DatabaseProvider dialect, IMessageService ims)
        {
            this.ims = ims;
            provider = dialect;
        }

        /// <summary>
        /// create table
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="sqlCmd"></param>
        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            // Runs sqlCmd as given on the provider passed in, not on the field.
            try
            {
                provider.ExecuteCommand(sqlCmd);
                // No name is known here, so the message template is filled with an empty string.
                var msg = string.Format(newMsg, "");
                ims.ShowInfoDialog(msg);
                return true;
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
        }

        public bool AlterTable(TableData currentTableData, TableData newTableData)
        {
            try
            {
                // The connection is forced open for the whole sequence so every statement shares
                // it. The finally block closes it on every exit, including the SQLite early
                // returns.
                provider.ForceOpenConnection();

                //alter table name if necessary
                RenameTableName(currentTableData, newTableData);
                //analyze for columns to be added, dropped, and other alter properties     
                //get a list of column names that appear in the oldTableDef
                var keepList = new List<Guid>();
                // Columns are matched by Identity rather than by name, so a renamed column counts
                // as the same column. Example: current {A,B}, new {A',C} where A' has A's
                // Identity. A is renamed to A', C is added, and B is dropped in the second loop.
                foreach (var cid in newTableData.Columns.Items)
                {
                    bool addColumn = true;

                    foreach (var currentcid in currentTableData.Columns.Items)
                    {
                        if (cid.Identity == currentcid.Identity)
                        {
                            // keepList feeds the drop pass below. Any current column whose
                            // Identity never lands here is dropped.
                            keepList.Add(cid.Identity);
                            addColumn = false;

                            // continue only moves to the next current column. addColumn is already
                            // false, so an unchanged column is neither altered nor added.
                            if (cid.Equals(currentcid))
                                continue;
                            // SQLite is refused only once a matched column actually differs.
                            // Unmatched new columns earlier in the list have already been added
                            // and stay.
                            if (provider.ProviderType == ProviderType.SQLite)
                            {
                                ims.ShowWarningDialog(
                                    "SQLite doesn't supports altering column. It is not possible to rename or delete a column, or add or remove constraints from a table.");
                                return false;
                            }
                            // The rename runs first because the type and null/default builders
                            // address the column by newcid.Name. The comparison ignores case, so a
                            // case-only rename issues nothing.
                            if (!cid.Name.Equals(currentcid.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                string sql = GetAlterColumnNameCommand(provider, newTableData, currentcid, cid);
                                provider.ExecuteCommand(sql);
                            }

                            // Type names also compare without case, so changing 'int' to 'INT'
                            // issues no statement.
                            if (!cid.ColumnTypeName.Equals(currentcid.ColumnTypeName, StringComparison.OrdinalIgnoreCase))
                            {
                                string sql = GetAlterColumnTypeCommand(provider, newTableData, currentcid, cid);
                                provider.ExecuteCommand(sql);
                            }

                            // One builder covers both nullability and default, so a change to
                            // either restates both in most dialects.
                            if (cid.NotNull != currentcid.NotNull ||
                                !cid.DefaultValue.Equals(currentcid.DefaultValue, StringComparison.OrdinalIgnoreCase))
                            {
                                string sql = GetAlterNotNullCommand(provider, newTableData, currentcid, cid);
                                provider.ExecuteCommand(sql);
                            }

                            // The key is built on this single column. Dropping uses DROP PRIMARY
                            // KEY with no constraint name, except on PostgreSQL, SQL Server and
                            // Firebird, which lack it: there the key's constraint is looked up and
                            // dropped by its name.
                            if (cid.IsPrimaryKey && !currentcid.IsPrimaryKey)
                            {
                                // The key is added on this one column, with the names inserted as
                                // they are.
                                var sql = "ALTER TABLE " + newTableData.Name+ " ADD PRIMARY KEY (" + cid.Name + ")";
                                provider.ExecuteCommand(sql);
                            }
                            else if (!cid.IsPrimaryKey && currentcid.IsPrimaryKey)
                            {
                                var sql = "ALTER TABLE " + newTableData.Name + " DROP PRIMARY KEY";
                                var keyNameSql = provider.ProviderType == ProviderType.PostgreSQL ? "SELECT conname FROM pg_constraint WHERE contype = 'p' AND conrelid = CAST(@table AS regclass)"
                                    : provider.ProviderType == ProviderType.SQLServer || provider.ProviderType == ProviderType.MsSql2000 ? "SELECT name FROM sysobjects WHERE xtype = 'PK' AND parent_obj = OBJECT_ID(@table)"
                                    : provider.ProviderType == ProviderType.Firebird ? "SELECT TRIM(RDB$CONSTRAINT_NAME) FROM RDB$RELATION_CONSTRAINTS WHERE RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' AND RDB$RELATION_NAME = @table" : null;
                                // The first cell of the query result is taken as the constraint
                                // name and quoted before being put into DROP CONSTRAINT.
                                if (keyNameSql != null)
                                    sql = "ALTER TABLE " + newTableData.Name + " DROP CONSTRAINT " + provider.QuoteObjectName(provider.ExecuteQuery(null, "pkey", keyNameSql, new[] { provider.CreateParameter("@table", newTableData.Name) }).Rows[0][0].ToString());
                                provider.ExecuteCommand(sql);
                            }
                        }
                    }
                    // Reached only when no current column shares this Identity. Unlike
                    // AddColumnData, no primary key is added here for the new column.
                    if (addColumn == true)
                    {
                        string sql = GetAddColumnCommand(provider, newTableData, cid);
                        provider.ExecuteCommand(sql);
                    }
                }
                // The drop pass runs after all alters and adds have finished.
                foreach (var cid in currentTableData.Columns.Items)
                {
                    if (!keepList.Contains(cid.Identity))
                    {
                        // The refusal comes on the first column to drop. Everything already
                        // executed in this call remains.
                        if (provider.ProviderType == ProviderType.SQLite)
                        {
                            ims.ShowWarningDialog("SQLite doesn't supports dropping  a column.");
                            return false;
                        }
                        string sql = GetDropColumnCommand(provider, newTableData, cid);
                        provider.ExecuteCommand(sql);
                    }
                }

                var msg = string.Format(editMsg, newTableData.Name);
                ims.ShowInfoDialog(msg);
                return true;
            }
            catch (Exception exc)
            {
                // Any exception ends the sequence here and is shown. This includes the Firebird
                // and Informix/Ingres refusals thrown by the builders, as well as database errors.
                // Statements already run are not undone by this method.
                ims.ShowErrorDialog(exc);
                return false;
            }
            finally
            {
                provider.ForceCloseConnection();
            }
        }

        private void RenameTableName(TableData currentTableData, TableData newTableData)
        {
            // The names compare ordinally, so a change in case alone does issue a rename.
            if (currentTableData.Name != newTableData.Name)
            {
                var sql = GetAlterTableNameCommand(currentTableData, newTableData);
                provider.ExecuteCommand(sql);
            }
        }

        /// <summary>
        /// drop table
        /// </summary>
        public override bool DropDbObject(string tableName)
        {
            return false;
        }
        /// <summary>
        /// Drops by NormalizedName and shows no success dialog. Only failures are reported.
        /// </summary>
        public bool DropDbObject(TableData tableData)
        {
            try
            {
                provider.ExecuteCommand("DROP TABLE " + tableData.NormalizedName);
                return true;
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
        }

        public void DeleteData(TableData table)
        {
            try
            {
                // SQLite has no TRUNCATE, so its rows are removed with DELETE FROM.
                if (provider.ProviderType == ProviderType.SQLite)
                {
                    provider.ExecuteCommand("DELETE FROM " + table.NormalizedName);
                }
                else if (provider.ProviderType == ProviderType.DB2)
                {
                    // DB2 gets a warning and returns before the success message, leaving the data
                    // in place.
                    ims.ShowWarningDialog(
                        "Could not delete data. Deleting data is not supported.");
                    return;
                }
                else
                {
                    provider.ExecuteCommand("TRUNCATE TABLE " + table.NormalizedName);
                }
                ims.ShowInfoDialog(string.Format("Table '{0}' data successfully deleted.", table.Name));
            }
            catch (Exception ex)
            {
                // Failures are shown, not rethrown, so the caller cannot tell success from
                // failure.
                ims.ShowErrorDialog(ex);
            }
        }

        private string GetAlterTableNameCommand(TableData currentTableInfo, TableData newTableInfo)
        {
            // Returns text for every provider except FireBird, which throws. Inside AlterTable
            // that throw becomes an error dialog before any column work.
            var prov = provider.ProviderType;
            switch (prov)
            {
                case ProviderType.MySql:
                    return String.Format("ALTER TABLE {0} RENAME {1} ", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.SQLite:
                    return String.Format("ALTER TABLE {0} RENAME TO {1} ", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.FireBird:
                    throw new Exception("FireBird Database does not support renaming a table.");
                case ProviderType.Postgre:
                    return String.Format("ALTER TABLE {0} RENAME TO {1} ", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.Oracle:
                    return String.Format("ALTER TABLE {0} RENAME  TO {1} ", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.MsSql2000:
                    // MsSql2000 renames through the sp_RENAME system procedure, which takes the
                    // names as quoted string arguments.
                    return String.Format("sp_RENAME '{0}' , '{1}'", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.Informix:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.Ingres:
                    return String.Format("ALTER TABLE {0} RENAME  TO {1} ", currentTableInfo.Name, newTableInfo.Name);
                case ProviderType.DB2:
                    return String.Format("ALTER TABLE {0} RENAME  TO {1} ", currentTableInfo.Name, newTableInfo.Name);

                default:
                    return String.Format("ALTER TABLE {0} RENAME  TO {1} ", currentTableInfo.Name, newTableInfo.Name);
            }
        }

        /// <summary>
        /// Builds the command that changes a column's type. The MySql, Oracle and Informix branches
        /// use the null/default suffix, MsSql2000 the null option alone; the others change the type
        /// alone.
        /// </summary>
        public string GetAlterColumnTypeCommand(DatabaseProvider provider, TableData table, ColumnData currentcid, ColumnData newcid)
        {

            // Builds a shared suffix from nullability and default. DefaultValue must be non-null
            // because its Length is read.
            string notnull = "NULL";
            if (newcid.NotNull == true)
            {
                notnull = " NOT NULL";
            }
            else
            {
                notnull = " NULL";
            }

            //add DEFAULT value if specified
            if(newcid.DefaultValue.Length > 0)
            {
                // Embedded quotes are doubled to keep one literal. Example: NotNull true with
                // default it's gives " NOT NULL DEFAULT 'it''s'".
                notnull += " DEFAULT '" + newcid.DefaultValue.Replace("'", "''") + "'";
            }

            var prov = provider.ProviderType;
            switch (prov)
            {
                case ProviderType.MySql:
                    // CHANGE needs the current name, the new name and the type together; any rename
                    // has already run, so the current name is the new one. It redefines the whole
                    // column, so the null option and default are restated.
                    return String.Format(mysqlAlterColumnType, table.Name, newcid.Name, newcid.Name, newcid.ColumnTypeName) + notnull;
                case ProviderType.Postgre:
                    // Changes the type alone. Nullability and default are left to
                    // GetAlterNotNullCommand.
                    return String.Format(postgreAlterColumnType, table.Name, newcid.Name, newcid.ColumnTypeName);
                case ProviderType.FireBird:
                    return String.Format("ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ", table.Name, newcid.Name, newcid.ColumnTypeName);
                case ProviderType.Oracle:
                    // Oracle's MODIFY takes the type and the full suffix inside the parentheses.
                    return string.Format("ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.MsSql2000:
                    // Restates only the null option, without any default.
                    return string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.Name, newcid.Name, newcid.ColumnTypeName, newcid.NotNull ? " NOT NULL" : " NULL");
                case ProviderType.Informix:
                case ProviderType.InformixOdbc:
                    // The suffix is rebuilt with DEFAULT in front. When there is no default it is
                    // emptied, so neither a null option nor a default is sent.
                    if(newcid.DefaultValue.Length > 0)
                    {
                        notnull = " DEFAULT '" + newcid.DefaultValue.Replace("'", "''") + "'" +notnull;
                    }else{notnull = "";}
                    return string.Format("ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.DB2:
                    return String.Format("ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ", table.Name, newcid.Name, newcid.ColumnTypeName);

                default:
                    return String.Format("ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ", table.Name, newcid.Name, newcid.ColumnTypeName);
            }
        }

        public string GetAlterNotNullCommand(DatabaseProvider provider, TableData table, ColumnData currentcid, ColumnData newcid)
        {
            // Same suffix as the type builder, except that " NOT NULL " carries a trailing space.
            string notnull = "NULL";
            if (newcid.NotNull == true)
            {
                notnull = " NOT NULL ";
            }
            else
            {
                notnull = " NULL";
            }

            //add DEFAULT value if specified
            if (newcid.DefaultValue.Length > 0)
            {
                notnull += " DEFAULT '" + newcid.DefaultValue.Replace("'", "''") + "'";
            }

            var prov = provider.ProviderType;
            switch (prov)
            {
                case ProviderType.MySql:
                    // MySql's MODIFY redefines the column, so the type is restated along with the
                    // suffix.
                    return String.Format("ALTER TABLE {0} MODIFY {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName , notnull);
                case ProviderType.Postgre:
                    // The suffix is replaced by SET or DROP NOT NULL. A second statement joined by
                    // a semicolon is added only when the default differs with case taken into
                    // account, and an empty new default drops it. Example: default '' changed to
                    // '0' gives the SET NOT NULL statement followed by one with SET DEFAULT '0'.
                    string sql = "";
                    if (newcid.NotNull == true)
                    {
                        notnull = " SET NOT NULL ";
                    }
                    else
                    {
                        notnull = " DROP  NOT NULL ";
                    }
                    sql = String.Format("ALTER TABLE {0} ALTER COLUMN {1} {2}", table.Name, newcid.Name, notnull);
                    if (!newcid.DefaultValue.Equals(currentcid.DefaultValue, StringComparison.Ordinal))
                    {
                        if (newcid.DefaultValue.Length > 0)
                            sql = sql + string.Format("; ALTER TABLE {0} ALTER COLUMN {1} {2}", table.Name, newcid.Name, " SET DEFAULT '" + newcid.DefaultValue.Replace("'", "''") + "'");
                        else
                            sql = sql + string.Format("; ALTER TABLE {0} ALTER COLUMN {1} {2}", table.Name, newcid.Name, " DROP DEFAULT ");
                    }
                    return sql;
                case ProviderType.FireBird:
                    // Throws for every FireBird request. The message describes the copy-and-rename
                    // workaround.
                    throw new Exception("FireBird database does not allow to alter a column NULL option or default value." + 
                        "You can do it like this: add a new column, populate it, drop the old column and rename the new column to old name." + 
                        "Please see: http://www.firebirdfaq.org/faq103/");
                case ProviderType.Oracle:
                    // Oracle gets the column name and suffix without a type.
                    return string.Format(oracleAlterNotNull, table.Name, newcid.Name, notnull);
                case ProviderType.MsSql2000:
                    // Restates the type and null option only, without any default.
                    return String.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.Name, newcid.Name, newcid.ColumnTypeName, newcid.NotNull ? " NOT NULL " : " NULL");
                case ProviderType.Informix:
                case ProviderType.Ingres:
                case ProviderType.InformixOdbc:
                    // Only the change from NULL to NOT NULL is refused. Relaxing to NULL and
                    // default-only changes still produce a statement.
                    if (!currentcid.NotNull && newcid.NotNull)
                        throw new Exception("Ingres database doesn't allows to alter column from NULL to NOT NULL. You can work around this by copying the table into a temporary table (or exporting it), dropping and recreating the table with the NOT NULL column, and copying the rows back in.");
                    return String.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.DB2:
                    return String.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);

                default:
                    return String.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
            }
        }

        /// <summary>
        /// Alter table adding column
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="colData"></param>
        /// <returns></returns>
        public bool AddColumnData(TableData tableData, ColumnData colData)
        {
            try
            {
                string sql = GetAddColumnCommand(provider, tableData, colData);
                provider.ExecuteCommand(sql);

                // The key is added in a second statement because the column must already exist. It
                // covers this column alone.
                if (colData.IsPrimaryKey)
                {
                    var sqlAddPrimaryKey = "ALTER TABLE " + tableData.Name+" ADD PRIMARY KEY (" + colData.Name + ")";
                    provider.ExecuteCommand(sqlAddPrimaryKey);
                }
                return true;
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
        }

        /// <summary>
        /// Follows the same order as AlterTable's per-column steps: name, then type, then
        /// null/default. It has no SQLite check, no primary key handling and no forced connection.
        /// </summary>
        public bool AlterColumnData(TableData tableData, ColumnData colData, ColumnData colDataNew)
        {
            try
            {
                //alter column name if different
                if (!colData.Name.Equals(colDataNew.Name, StringComparison.OrdinalIgnoreCase))
                {
                    string sql = GetAlterColumnNameCommand(provider, tableData, colData, colDataNew);
                    provider.ExecuteCommand(sql);
                }

                //alter type if needed
                if (!colData.ColumnTypeName.Equals(colDataNew.ColumnTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    string sql = GetAlterColumnTypeCommand(provider, tableData, colData, colDataNew);
                    provider.ExecuteCommand(sql);
                }

                //alter NotNull if needed
                if (colData.NotNull != colDataNew.NotNull ||
                    !colData.DefaultValue.Equals(colDataNew.DefaultValue, StringComparison.OrdinalIgnoreCase))
                {
                    string sql = GetAlterNotNullCommand(provider, tableData, colData, colDataNew);
                    provider.ExecuteCommand(sql);
                }

                return true;
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
        }

        /// <summary>
        /// Alter table droping Column
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="colData"></param>
        /// <returns></returns>
        public bool DropColumnData(TableData tableData, ColumnData colData)
        {
            try
            {
                // Failures of the builder or of the database are both caught and shown below.
                string sql = GetDropColumnCommand(provider, tableData, colData);
                provider.ExecuteCommand(sql);
                return true;
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
        }

        /// <summary>
        /// Postgre and Ingres add RESTRICT, so the drop fails while other objects depend on the
        /// column. The other branches differ only in the DROP keyword form.
        /// </summary>
        public string GetDropColumnCommand(DatabaseProvider provider, TableData table, ColumnData cid)
        {
            var prov = provider.ProviderType;
            switch (prov)
            {
                case ProviderType.MySql:
                    return String.Format("ALTER TABLE {0} DROP {1}", table.Name, cid.Name);
                case ProviderType.Postgre:
                    return String.Format("ALTER TABLE {0} DROP COLUMN {1} RESTRICT", table.Name, cid.Name);
                case ProviderType.FireBird:
                    return String.Format("ALTER TABLE {0} DROP {1}", table.Name, cid.Name);
                case ProviderType.Oracle:
                    return String.Format("ALTER TABLE {0} DROP  COLUMN {1}", table.Name, cid.Name);
                case ProviderType.MsSql2000:
                    return String.Format("ALTER TABLE {0} DROP  COLUMN {1}", table.Name, cid.Name);
                case ProviderType.Informix:
                    return String.Format("ALTER TABLE {0} DROP  COLUMN {1}", table.Name, cid.Name);
                case ProviderType.Ingres:
                    return String.Format("ALTER TABLE {0} DROP COLUMN {1} RESTRICT", table.Name, cid.Name);
                case ProviderType.DB2:
                    return String.Format("ALTER TABLE {0} DROP  COLUMN {1}", table.Name, cid.Name);
                default:
                    return String.Format("ALTER TABLE {0} DROP  COLUMN {1}", table.Name, cid.Name);
            }

        }

        //construct SQL command to alter column name
        public string GetAlterColumnNameCommand(DatabaseProvider provider, TableData newTableData, ColumnData currentcid, ColumnData newcid)
        {
            // Needed only by the CHANGE-based branches (MySql, DB2 and default), because CHANGE
            // must restate the type and null option.
            string notnull = newcid.NotNull ? "NOT NULL" : "NULL";

            var prov = provider.ProviderType;
            switch (prov)
            {
                case ProviderType.MySql:
                    // CHANGE takes the old name, new name, type and null option. The default is
                    // not restated.
                    return String.Format(mysqlAlterColumn, newTableData.Name, currentcid.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.Postgre:
                    return String.Format(postgresdAlterColumn, newTableData.Name, currentcid.Name, newcid.Name);
                case ProviderType.FireBird:
                    return String.Format(firebirdAlterColumn, newTableData.Name, currentcid.Name, newcid.Name);
                case ProviderType.Oracle:
                    return String.Format(oracleAlterColumn, newTableData.Name, currentcid.Name, newcid.Name);
                case ProviderType.MsSql2000:
                    // The qualified table.column name and the 'COLUMN' argument tell sp_RENAME it
                    // is renaming a column.
                    return String.Format("sp_RENAME '{0}.{1}', '{2}' , 'COLUMN'", newTableData.Name, currentcid.Name, newcid.Name);
                case ProviderType.Informix:
                case ProviderType.InformixOdbc:
                    return String.Format("RENAME COLUMN {0}.{1} TO {2}", newTableData.Name, currentcid.Name, newcid.Name);
                case ProviderType.DB2:
                    return String.Format(mysqlAlterColumn, newTableData.Name, currentcid.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                default:
                    return String.Format(mysqlAlterColumn, newTableData.Name, currentcid.Name, newcid.Name, newcid.ColumnTypeName, notnull);
            }
        }

        public string GetAddColumnCommand(DatabaseProvider provider, TableData table, ColumnData newcid)
        {
            // Same suffix pattern as the alter builders: nullability followed by an optional
            // quoted default.
            string notnull = newcid.NotNull ? " NOT NULL" : " NULL";

            //add DEFAULT value if specified
            if (newcid.DefaultValue.Length > 0)
            {
                notnull += " DEFAULT '" + newcid.DefaultValue.Replace("'", "''") + "'";
            }

            var prov = provider.ProviderType;
            switch (prov)
            {
                case ProviderType.MySql:
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.Postgre:
                    return String.Format(postgreAddColumn, table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.FireBird:
                    // FireBird receives only the name and type. Nullability and default are not
                    // sent.
                    return String.Format(firebirdAddColumn, table.Name, newcid.Name, newcid.ColumnTypeName);
                case ProviderType.Oracle:
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.MsSql2000:
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.Informix:
                case ProviderType.InformixOdbc:
                    // As in the type builder, a missing default empties the suffix, so the column
                    // is added with only name and type.
                    if (newcid.DefaultValue.Length > 0)
                    {
                        notnull = " DEFAULT '" + newcid.DefaultValue.Replace("'", "''") + "'" + notnull;
                    }else{notnull = "";}
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.Ingres:
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                case ProviderType.DB2:
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
                default:
                    return String.Format("ALTER TABLE {0} ADD {1} {2} {3}", table.Name, newcid.Name, newcid.ColumnTypeName, notnull);
            }
        }

        /// <summary>
        /// copy table
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public bool CopyTable(TableData tableData, CopyTableSettings settings)
        {
            string sql = "";
            string whereStmt = string.Empty;
            // The user's condition is used only when copyStructureAndData is set. The
            // structure-only branches below replace it with a filter that matches nothing.
            if (settings.copyStructureAndData && settings.whereCondition != string.Empty)
            {
                whereStmt = "WHERE " + settings.whereCondition;
            }

            switch (provider.ProviderType)
            {
                case ProviderType.MySql:
                    // The data-copying form is built first and then replaced when only the
                    // structure is wanted. LIKE copies the definition without rows.
                    sql = string.Format("CREATE TABLE {0} SELECT * FROM {1} {2}", settings.newTableName, tableData.NormalizedName, whereStmt);
                    if (settings.copyOnlyStructure)
                    {
                        sql = String.Format("CREATE TABLE {0} LIKE {1}", settings.newTableName, tableData.NormalizedName);
                    }
                    break;
                case ProviderType.MsSql2000:
                    if (settings.copyOnlyStructure)
                    {
                        // WHERE 1=2 matches no rows, so SELECT INTO creates an empty table with
                        // the source's columns.
                        whereStmt = "  WHERE 1=2";
                    }
                    sql = String.Format("SELECT * INTO {0} FROM {1} {2}", settings.newTableName, tableData.NormalizedName, whereStmt);
                    break;
                case ProviderType.InformixOdbc:
                    break;
                case ProviderType.Postgre:
                case ProviderType.FireBird:
                case ProviderType.SQLite:
                case ProviderType.Oracle:
                case ProviderType.Informix:
                case ProviderType.Ingres:
                case ProviderType.DB2:
                    if (settings.copyOnlyStructure)
                    {
                        whereStmt = "  where 1=2";
                    }
                    // These branches read the source by Name, while the MySql and MsSql2000
                    // branches use NormalizedName.
                    sql = String.Format("CREATE TABLE {0} AS SELECT * FROM {1} {2}", settings.newTableName, tableData.Name, whereStmt);
                    break;
                default:
                    if (settings.copyOnlyStructure)
                    {
                        whereStmt = "  where 1=2";
                    }
                    sql = String.Format("CREATE TABLE {0} AS SELECT * FROM {1} {2}", settings.newTableName, tableData.Name, whereStmt);
                    break;
            }

            try
            {
                // Only this execution is guarded. The success dialog names both the source and the
                // new table.
                provider.ExecuteCommand(sql);
                ims.ShowInfoDialog(tableData.Name + " has been successfully copied to " + settings.newTableName);
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
            return true;
        }

 

        public bool DropRelation(DatabaseProvider provider, RelationData relData)
        {
            try
            {
                // The statement text comes from RelationData for the given provider, and this
                // method only executes and reports it.
                var sql = relData.GetDropCommand(provider);
                provider.ExecuteCommand(sql);
                ims.ShowInfoDialog("Table relation successfully dropped.");
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
            return true;
        }

        public bool CreateRelation(DatabaseProvider provider, RelationData relData)
        {
            try
            {
                // Like DropRelation, it runs on the provider argument rather than the field, and
                // returns false after showing any error.
                var sql = relData.GetAddCommand(provider);
                provider.ExecuteCommand(sql);
                ims.ShowInfoDialog("Table relation successfully created.");
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
            return true;
        }




    }
}
