/*
 * Turns changes to a table's definition into SQL for the active database provider, runs it, and
 * reports the outcome to the user through the message service. AlterTable drives the main path. It
 * renames the table, then pairs new and current columns by qualified name. For changed pairs it
 * emits rename, type, null/default and primary-key statements, and it adds unpaired new columns
 * and drops unpaired current ones. The Get…Command methods only build SQL strings from the format
 * constants at the bottom and from a column's NotNull, DefaultValue and ColumnTypeName. Methods
 * that run SQL catch exceptions, show them through the message service, and return false or simply
 * return instead of throwing.
 */
using System;
using System.Collections.Generic;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;

using System.Text;

using Cymevio.Database.Provider.Oracle;
using Cymevio.Database.Provider.PostgreSQL;

namespace Cymevio.Database.Core.Table
{
	/// <summary>
	/// Maintain creation,editing and deletion of database tables
	/// </summary>
	public class TableManager : BaseDbObjectManager
	{
		/// <summary>
		/// Localized format strings read once per instance. editMsg is filled with the table's
		/// qualified name after a successful alteration; newMsg is formatted with an empty argument
		/// after a create.
		/// </summary>
		private readonly string editMsg = Localized.TableEditMsg;
		private readonly string newMsg = Localized.TableCreatedMsg;
		private readonly string dropMsg = Localized.TableDeletedMsg;
		/// <summary>
		/// The channel for info, warning and error dialogs. Because the SQL-running methods report
		/// failures here, their callers receive a bool or nothing rather than an exception.
		/// </summary>
		IMessageService ims;

		#region constructor and deconstructor
		/// <summary>
		/// Initializes a new instance of the <see cref="TableManager"/> class.
		/// </summary>
		/// <param name="dialect">The provider.</param>
		/// <param name="ims">The ims.</param>
		public TableManager (DatabaseProvider dialect,IMessageService ims)
		{
			this.ims = ims;
			// provider is the inherited field used by methods without their own provider
			// parameter; in methods that take one, the parameter shadows this field.
			provider = dialect;
		}
		#endregion

		#region table create, edit and drop methods
        /// <summary>
        /// Runs caller-built SQL text as given on the provider passed in, not on the field.
        /// </summary>
        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                provider.ExecuteNonQuery(sqlCmd);
                string msg = string.Format(newMsg, "");
                this.ims.ShowInfoDialog(msg);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure raised while executing is shown and converted to false, so the
                // caller decides whether to continue.
                this.ims.ShowErrorDialog(ex);
                return false;
            }
        }
        #region Alter Table
        /// <summary>
        /// Alter a table. Changes in current table are made to match the from the newTable.
        /// </summary>
        /// <param name="currentDbTable">The current db table.</param>
        /// <param name="newDbTable">The new db table.</param>
        /// <returns></returns>
        public bool AlterTable(DbTable currentDbTable, DbTable newDbTable)
        {
            try
            {
                // Opens the connection for the whole multi-statement alteration. The finally block
                // closes it on every exit: the success return, both SQLite early returns and the
                // catch.
                provider.ForceOpenConnection();
                // The table rename runs before any column change because every later statement
                // addresses the table through newDbTable's qualified name. For Firebird the
                // command builder throws, which ends the alteration before any column is touched.
                RenameTableName(currentDbTable, newDbTable);
                StringBuilder editSql = new StringBuilder();
                // Collects the qualified names of current columns that found a partner, so the
                // second loop can treat the rest as removed. Example: current {a, b} and new {a,
                // c} give processed {a}; c is added in this loop and b is dropped in the next.
                List<String> processedColumns = new List<string>();
                // check for new columns or edited columns
                foreach (DbColumn colNew in newDbTable.Columns)
                {
                    // True here means "no partner found yet". It is cleared when a current column
                    // has the same qualified name, and if it is still true after the inner loop,
                    // colNew is added as a new column.
                    bool colFound = true;
                    foreach (DbColumn colCurrent in currentDbTable.Columns)
                    {
                        // name of columns are same => changes may be made to existing column
                        if (colNew.QualifiedName == colCurrent.QualifiedName)
                        {
                            processedColumns.Add(colNew.QualifiedName);
                            colFound = false;

                            // check for changes if everything is same no need to execute anything
                            if (!colNew.Equals(colCurrent))
                            {
                                // SQLite stops the whole alteration at the first changed column
                                // with a warning and false. A table rename that has already run
                                // stays applied, because nothing here undoes it.
                                if (provider.ProviderType == ProviderType.SQLite)
                                {
                                    ims.ShowWarningDialog("SQLite doesn't supports altering column. It is not possible to rename or delete a column, or add or remove constraints from a table.");
                                    return false;
                                }
                                // check for column name change
                                if (!colNew.QualifiedName.Equals(colCurrent.QualifiedName, StringComparison.OrdinalIgnoreCase))
                                {
                                    string sql = GetAlterColumnNameCommand(provider, newDbTable, colCurrent, colNew);
                                    provider.ExecuteNonQuery(sql);
                                }
                                //check for column data type change
                                if (!colNew.ColumnTypeName.Equals(colCurrent.ColumnTypeName, StringComparison.OrdinalIgnoreCase))
                                {
                                    // The type statement goes out after any rename, so the
                                    // builders that address the column by newcid's name find it.
                                    string sql = GetAlterColumnTypeCommand(provider, newDbTable, colCurrent, colNew);
                                    provider.ExecuteNonQuery(sql);
                                }
                                // check for column null change
                                if (colNew.NotNull != colCurrent.NotNull || !colNew.DefaultValue.Equals(colCurrent.DefaultValue, StringComparison.OrdinalIgnoreCase))
                                {
                                    string sql = GetAlterNotNullCommand(provider, newDbTable, colCurrent, colNew);
                                    provider.ExecuteNonQuery(sql);
                                }
                                // Primary-key changes come after the column's own attributes. A
                                // column that newly becomes a key gets ADD PRIMARY KEY over this
                                // single column.
                                if (colNew.IsPrimaryKey && !colCurrent.IsPrimaryKey)
                                {
                                    string pKeyQuery = "ALTER TABLE " + newDbTable.QualifiedName + " ADD PRIMARY KEY (" + colNew.QualifiedName + ")";
                                    provider.ExecuteNonQuery(pKeyQuery);
                                }
                                else if (!colNew.IsPrimaryKey && colCurrent.IsPrimaryKey)
                                {
                                    // Drops the table's whole primary key, not just this column's
                                    // part of it. PostgreSQL, SQL Server and Firebird have no DROP
                                    // PRIMARY KEY, so there the key's constraint is looked up and
                                    // dropped by its name.
                                    string pKeyQuery = "ALTER TABLE " + newDbTable.QualifiedName + " DROP PRIMARY KEY";
                                    // The name lookup is chosen per provider; any other provider
                                    // keeps the plain DROP PRIMARY KEY text. Firebird's catalog is
                                    // matched on the bare Name, while PostgreSQL and SQL Server
                                    // take the QualifiedName.
                                    string pKeyNameQuery = provider.ProviderType == ProviderType.PostgreSQL ? "SELECT conname FROM pg_constraint WHERE contype = 'p' AND conrelid = CAST(@table AS regclass)"
                                        : provider.ProviderType == ProviderType.SQLServer ? "SELECT name FROM sysobjects WHERE xtype = 'PK' AND parent_obj = OBJECT_ID(@table)"
                                        : provider.ProviderType == ProviderType.Firebird ? "SELECT TRIM(RDB$CONSTRAINT_NAME) FROM RDB$RELATION_CONSTRAINTS WHERE RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' AND RDB$RELATION_NAME = @table" : null;
                                    // The first cell of the first returned row is taken as the
                                    // constraint name and quoted before use. If the lookup returns
                                    // no row, the indexing throws and the catch below reports it.
                                    if (pKeyNameQuery != null)
                                        pKeyQuery = "ALTER TABLE " + newDbTable.QualifiedName + " DROP CONSTRAINT " + provider.QuoteObjectName(provider.ExecuteQuery(null, "pkey", pKeyNameQuery, new[] { provider.CreateParameter("@table", provider.ProviderType == ProviderType.Firebird ? newDbTable.Name : newDbTable.QualifiedName) }).Rows[0][0].ToString());
                                    provider.ExecuteNonQuery(pKeyQuery);
                                }
                            }
                        }
                    }
                    // new column encountered
                    if (colFound == true)
                    {
                        // Only the column definition is added for an unpaired new column. The
                        // primary-key handling above applies only to paired columns.
                        string sql = GetAddColumnCommand(provider, newDbTable, colNew);
                        provider.ExecuteNonQuery(sql);
                    }
                }

                // check for removed columns
                foreach (DbColumn colCurrent in currentDbTable.Columns)
                {
                    // Matching is by exact qualified name, so a column whose name differs between
                    // the two tables arrives here as a drop, with its replacement added in the
                    // first loop, rather than as a rename.
                    if (! processedColumns.Contains(colCurrent.QualifiedName))
                    {
                        // The SQLite check happens at the first column to drop. Columns already
                        // added by the first loop remain in the table.
                        if (provider.ProviderType == ProviderType.SQLite)
                        {
                            ims.ShowWarningDialog("SQLite doesn't supports dropping  a column.");
                            return false;
                        }
                        string sql = GetDropColumnCommand(provider, newDbTable, colCurrent);
                        provider.ExecuteNonQuery(sql);
                    }
                }

                // Reached only after both loops have completed without an exception or an SQLite
                // return.
                string msg = string.Format(editMsg, newDbTable.QualifiedName);
                ims.ShowInfoDialog (msg);
                return true;
            }
            catch (Exception exc)
            {
                this.ims.ShowErrorDialog(exc);
                return false;
            }
            finally
            {
                provider.ForceCloseConnection();
            }

        }
        /// <summary>
        /// Compares with the ordinal != operator, so a change only in letter case still issues a
        /// rename statement.
        /// </summary>
        private void RenameTableName(DbTable currentDbTable, DbTable newDbTable)
        {
            // if table name changed modify table name first
            if (currentDbTable.QualifiedName != newDbTable.QualifiedName)
            {
                string sql = GetAlterTableNameCommand(currentDbTable, newDbTable);
                provider.ExecuteNonQuery(sql);
            }
        }
		#endregion

		public override bool DropDbObject(string tableName)
		{
			return false;
		}

        /// <summary>
        /// Drops the table by its qualified name. Unlike creation, success shows no dialog; only
        /// failures are reported.
        /// </summary>
        public bool DropDbObject(DbTable tableData)
        {
            try
            {
                provider.ExecuteNonQuery("DROP TABLE " + tableData.QualifiedName);
                return true;
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
                return false;
            }
        }

        public void DeleteData(DbTable table)
        {
            try
            {
                // SQLite has no TRUNCATE, so it removes all rows with DELETE FROM. Spark gets a
                // warning and returns before the success dialog, and every other provider
                // truncates.
                if (provider.ProviderType == ProviderType.SQLite)
                    provider.ExecuteNonQuery("DELETE FROM " + table.QualifiedName);
                else if (provider.ProviderType == ProviderType.Spark)
                {
                    ims.ShowWarningDialog("Could not delete data. Deleting data is not supported.");
                    return;
                }
                else
                    provider.ExecuteNonQuery("TRUNCATE TABLE " + table.QualifiedName);
                ims.ShowInfoDialog(string.Format("Table '{0}' data successfully deleted.",table.QualifiedName));
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
        }

        #region Alter Table command methods
        /// <summary>
        /// Gets the alter table name command for each provider.
        /// </summary>
        /// <param name="dbtCurrent">The DatabaseTableData for current table.</param>
        /// <param name="dbtNew">The DatabaseTableData for new table.</param>
        /// <returns>SQL command to change the table name.</returns>
        private string GetAlterTableNameCommand(DbTable dbtCurrent, DbTable dbtNew)
        {
            // Firebird throws instead of returning a command, which the catch in AlterTable turns
            // into an error dialog. SQL Server renames through the sp_RENAME procedure with both
            // names in single quotes, MySQL uses RENAME without TO, and the remaining cases use
            // RENAME TO.
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return string.Format("ALTER TABLE {0} RENAME {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.SQLite:
                    return string.Format("ALTER TABLE {0} RENAME TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.Firebird:
                    throw new Exception("FireBird Database does not support renaming a table.");
                case ProviderType.PostgreSQL:
                    return string.Format("ALTER TABLE {0} RENAME TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.Oracle:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.SQLServer:
                    return string.Format("sp_RENAME '{0}' , '{1}'", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.Ingres:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.Informix:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.Odbc:
                case ProviderType.OleDb:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                case ProviderType.OpenSqlEdge:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
                default:
                    return string.Format("ALTER TABLE {0} RENAME  TO {1} ", dbtCurrent.QualifiedName, dbtNew.QualifiedName);
            }
        }
        
        /// <summary>
        /// Gets the alter column type command for each provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="table">The DatabaseTableData.</param>
        /// <param name="currentcid">The current cid.</param>
        /// <param name="newcid">The newcid.</param>
        /// <returns>SQL command to change the column type.</returns>
        public string GetAlterColumnTypeCommand(DatabaseProvider provider, DbTable table, DbColumn currentcid, DbColumn newcid)
        {
            // Builds the null clause plus a default clause, with the default always wrapped in
            // single quotes whatever the column type. Example: NotNull true and DefaultValue "0"
            // give " NOT NULL DEFAULT '0'"; NotNull false with an empty default gives " NULL".
            string notNullCondition = "NULL";
            if (newcid.NotNull)
            {
                notNullCondition = " NOT NULL";
            }
            else
            {
                notNullCondition = " NULL";
            }
            if (newcid.DefaultValue.Length > 0)
            {
                notNullCondition = notNullCondition + " DEFAULT '" + newcid.DefaultValue + "'";
            }
            string sql = "";
            switch (provider.ProviderType)
            {
                // Example: table t, column c, type INT, NotNull true and no default produce "ALTER
                // TABLE t CHANGE c c INT NOT NULL".
                case ProviderType.MySQL:
                    // MySQL's CHANGE takes the current and new column names, and it redefines the
                    // type together with the null and default clauses. Any rename has already run,
                    // so the current name is the new one.
                    sql = String.Format(mysqlAlterColumnType, table.QualifiedName, newcid.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName) + notNullCondition;
                    break;
                // PostgreSQL and Firebird change only the type here. Nullability and default are
                // left to GetAlterNotNullCommand, which the callers invoke separately when those
                // differ.
                case ProviderType.PostgreSQL:
                    sql = String.Format(postgreAlterColumnType, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName);
                    break;
                case ProviderType.Firebird:
                    sql = String.Format("ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName);
                    break;
                case ProviderType.Oracle:
                    // Oracle restates nullability and the default, and SQL Server restates
                    // nullability, together with the type in one statement.
                    sql = String.Format("ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                    break;
                case ProviderType.SQLServer:
                    // Nullability is restated from NotNull, but no default clause is included in
                    // this statement.
                    sql = string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, newcid.NotNull ? " NOT NULL" : " NULL");
                    break;
                case ProviderType.Informix:
                case ProviderType.Odbc:
                case ProviderType.OleDb:
                    // With an empty default for these providers, the clause is cleared entirely,
                    // so only the column name and type are restated inside MODIFY.
                    if (newcid.DefaultValue.Length > 0)
                    {
                        notNullCondition = " DEFAULT '" + newcid.DefaultValue + "'" + notNullCondition;
                    }
                    else
                    {
                        notNullCondition = "";
                    }
                    sql = string.Format("ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                    break;
                default:
                    sql = String.Format("ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName);
                    break;
            }
            return sql;
        }

        /// <summary>
        /// Gets the alter not null command for each provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="table">The DatabaseTableData</param>
        /// <param name="currentcid">The current cid.</param>
        /// <param name="newcid">The newcid.</param>
        /// <returns>SQL command to change the column not null attribute.</returns>
        public string GetAlterNotNullCommand(DatabaseProvider provider, DbTable table, DbColumn currentcid, DbColumn newcid)
        {
            // Same clause building as the type command, except for a trailing space after NOT
            // NULL. Example for Oracle: NotNull false and default "x" on column c of table t give
            // "ALTER TABLE t MODIFY c  NULL DEFAULT 'x' ".
            string notNullCondition = "NULL";
            if (newcid.NotNull)
            {
                notNullCondition = " NOT NULL ";
            }
            else
            {
                notNullCondition = " NULL";
            }
            if (newcid.DefaultValue.Length > 0)
            {
                notNullCondition = notNullCondition + " DEFAULT '" + newcid.DefaultValue + "'";
            }
            string sql = "";
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    sql = String.Format("ALTER TABLE {0} MODIFY {1} {2} {3}", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                    break;
                case ProviderType.PostgreSQL:
                    // PostgreSQL discards the clause built above and toggles nullability with SET
                    // or DROP NOT NULL. When the default differs (compared case-sensitively here),
                    // a second ALTER is appended after "; " in the same command text. Example:
                    // NotNull false with a default going from "5" to "" gives "ALTER TABLE t ALTER
                    // COLUMN c  DROP  NOT NULL ; ALTER TABLE t ALTER COLUMN c  DROP DEFAULT ".
                    string sqlPostgre = "";
                    if (newcid.NotNull)
                        notNullCondition = " SET NOT NULL ";
                    else
                        notNullCondition = " DROP  NOT NULL ";
                    sqlPostgre = string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2}", table.QualifiedName, newcid.QualifiedName, notNullCondition);
                    if (!newcid.DefaultValue.Equals(currentcid.DefaultValue, StringComparison.Ordinal))
                    {
                        if (newcid.DefaultValue.Length > 0)
                            sqlPostgre += string.Format("; ALTER TABLE {0} ALTER COLUMN {1} {2}", table.QualifiedName, newcid.QualifiedName, " SET DEFAULT '" + newcid.DefaultValue + "'");
                        else
                            sqlPostgre += string.Format("; ALTER TABLE {0} ALTER COLUMN {1} {2}", table.QualifiedName, newcid.QualifiedName, " DROP DEFAULT ");
                    }
                    sql = sqlPostgre;
                    break;
                case ProviderType.Firebird:
                    // Firebird gets no statement; the thrown message carries workaround text,
                    // which the calling method's catch shows before returning false.
                    throw new Exception("FireBird database does not allow to alter a column NULL option or default value." +
                        "You can do it like this: add a new column, populate it, drop the old column" +
                        " and rename the new column to old name." +
                        "Please see: http://www.firebirdfaq.org/faq103/");
                case ProviderType.Oracle:
                    // The whole null-and-default clause fills the third placeholder of
                    // oracleAlterNotNull. The column type is not restated.
                    sql = string.Format(oracleAlterNotNull, table.QualifiedName, newcid.QualifiedName, notNullCondition);
                    break;
                case ProviderType.SQLServer:
                    // SQL Server restates the type with the new nullability; any default change
                    // produces no default clause here.
                    sql = string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, newcid.NotNull ? " NOT NULL" : " NULL");
                    break;
                case ProviderType.Ingres:
                case ProviderType.Informix:
                case ProviderType.Odbc:
                    // For these three provider types, a change from nullable to NOT NULL is
                    // refused by throwing. Other transitions restate type, nullability and default
                    // through ALTER COLUMN.
                    if (!currentcid.NotNull && newcid.NotNull)
                    {
                        throw new Exception("Ingres database doesn't allows to alter column from NULL to NOT NULL. " +
                        "You can work around this by copying the table into a temporary table (or exporting it), dropping " +
                        "and recreating the table with the NOT NULL column, and copying the rows back in.");

                    }
                    sql = string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                    break;
                default:
                    sql = string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ", table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                    break;
            }
            return sql;
        }
        #endregion

        #region Alter DbColumn methods
        /// <summary>
        /// Adds the db column.
        /// </summary>
        /// <param name="tableData">The DatabaseTableData for current db table.</param>
        /// <param name="colData">The DatabaseColumnData for new column.</param>
        /// <returns>True if sucessful.</returns>
        public bool AddDbColumn(DbTable tableData, DbColumn colData)
        {
            try
            {
                // The column is added first and the primary key in a second statement. If the key
                // statement fails, the column stays added while the method reports false.
                string sql = GetAddColumnCommand(provider, tableData, colData);
                provider.ExecuteNonQuery(sql);
                if (colData.IsPrimaryKey)
                {
                    string pKeyQuery = "ALTER TABLE " + tableData.QualifiedName + " ADD PRIMARY KEY (" + colData.QualifiedName + ")";
                    provider.ExecuteNonQuery(pKeyQuery);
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
        /// Alters the db column.
        /// </summary>
        /// <param name="tableData">The DatabaseTableData for current db table.</param>
        /// <param name="colData">The DatabaseColumnData for current db column.</param>
        /// <param name="colDataNew">The DatabaseColumnData for new column.</param>
        /// <returns>True is sucessful.</returns>
        public bool AlterDbColumn(DbTable tableData, DbColumn colData, DbColumn colDataNew)
        {
            // Runs the same three checks in the same order as AlterTable, so the rename precedes
            // the type change whose MySQL form addresses the column by its new name. There is no
            // primary-key step and no SQLite guard, and the connection is not forced open here.
            try
            {
                //check for column name change
                if (!colData.QualifiedName.Equals(colDataNew.QualifiedName, StringComparison.OrdinalIgnoreCase))
                {
                    string sql = GetAlterColumnNameCommand(provider, tableData, colData, colDataNew);
                    provider.ExecuteNonQuery(sql);
                }
                //check for column data type change
                if (!colData.ColumnTypeName.Equals(colDataNew.ColumnTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    string sql = GetAlterColumnTypeCommand(provider, tableData, colData, colDataNew);
                    provider.ExecuteNonQuery(sql);
                }
                // check for column null change
                if (colData.NotNull != colDataNew.NotNull || !colData.DefaultValue.Equals(colDataNew.DefaultValue, StringComparison.OrdinalIgnoreCase))
                {
                    string sql = GetAlterNotNullCommand(provider, tableData, colData, colDataNew);
                    provider.ExecuteNonQuery(sql);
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
        /// Drops the Db column.
        /// </summary>
        /// <param name="tableData">The DatabaseTableData.</param>
        /// <param name="colData">The DatabaseColumnData.</param>
        /// <returns>True if sucessful.</returns>
        public bool DropDbColumn(DbTable tableData, DbColumn colData)
        {
            try
            {
                // Runs a single drop statement built for the field provider. Failures are shown
                // and returned as false.
                string sql = GetDropColumnCommand(provider, tableData, colData);
                provider.ExecuteNonQuery(sql);
                return true;
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
        }
        /// <summary>
        /// Gets the drop column command for each provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="table">The DatabaseTableData</param>
        /// <param name="cid">The cid.</param>
        /// <returns>SQL command to drop a column.</returns>
        public string GetDropColumnCommand(DatabaseProvider provider, DbTable table, DbColumn cid)
        {
            string sql = String.Format(mysqlDropColumn, table.QualifiedName, cid.QualifiedName);
            switch (provider.ProviderType)
            {
                // MySQL and Firebird drop without the COLUMN keyword. PostgreSQL and Ingres append
                // RESTRICT, which makes the database refuse the drop when other objects depend on
                // the column.
                case ProviderType.MySQL:
                    sql = String.Format(mysqlDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                case ProviderType.PostgreSQL:
                    sql = String.Format(postgreDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                case ProviderType.Firebird:
                    sql = String.Format(firebirdDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                case ProviderType.Oracle:
                    sql = String.Format(oracleDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                case ProviderType.SQLServer:
                    sql = string.Format(sqlserverDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                case ProviderType.Ingres:
                    sql = String.Format(ingresDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                case ProviderType.Informix:
                    sql = String.Format(defaultDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
                default:
                    sql = String.Format(defaultDropColumn, table.QualifiedName, cid.QualifiedName);
                    break;
            }
            return sql;
        }

        /// <summary>
        /// Gets the alter column name command for each provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="newDbTable">The new table</param>
        /// <param name="currentcid">The current cid.</param>
        /// <param name="newcid">The newcid.</param>
        /// <returns>SQL command to change the column name</returns>
        public string GetAlterColumnNameCommand(DatabaseProvider provider, DbTable newDbTable, DbColumn currentcid, DbColumn newcid)
        {
            // The null clause is used only by MySQL, whose CHANGE needs the full column
            // definition. Example: renaming a to b of type INT with NotNull true gives "ALTER
            // TABLE t CHANGE a b INT NOT NULL".
            string notNullCondition = newcid.NotNull ? "NOT NULL" : "NULL";
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return string.Format(mysqlAlterColumn, newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                case ProviderType.Firebird:
                    return string.Format(firebirdAlterColumn, newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName);
                case ProviderType.PostgreSQL:
                    return string.Format(postgresdAlterColumn, newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName);
                case ProviderType.SQLServer:
                    // sp_RENAME takes the old name as 'table.column', the new bare name, and the
                    // object type 'COLUMN'.
                    return string.Format("sp_RENAME '{0}.{1}', '{2}' , 'COLUMN'", newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName);
                case ProviderType.Oracle:
                    return string.Format(oracleAlterColumn, newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName);
                case ProviderType.Informix:
                case ProviderType.Odbc:
                case ProviderType.OleDb:
                    // This form addresses the column as table.column with no ALTER TABLE prefix.
                    return string.Format("RENAME COLUMN {0}.{1} TO {2}", newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName);
                default:
                    return string.Format(postgresdAlterColumn, newDbTable.QualifiedName, currentcid.QualifiedName, newcid.QualifiedName);
            }
        }

        /// <summary>
        /// Gets the add column command for each provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="table">The DatabaseTableData</param>
        /// <param name="newcid">The DatabaseColumnData</param>
        /// <returns>SQL command to add a column.</returns>
        public string GetAddColumnCommand(DatabaseProvider provider, DbTable table, DbColumn newcid)
        {
            // Example: NotNull false, default "abc", type VARCHAR(10), for MySQL gives "ALTER
            // TABLE t ADD c VARCHAR(10)  NULL DEFAULT 'abc'".
            string notNullCondition = newcid.NotNull ? " NOT NULL" : " NULL";
            if (newcid.DefaultValue.Length > 0)
            {
                notNullCondition = notNullCondition + " DEFAULT '" + newcid.DefaultValue + "'";
            }

            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return string.Format(mysqlAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                case ProviderType.Firebird:
                    // The Firebird template has only three placeholders, so nullability and the
                    // default are not sent when adding a column.
                    return string.Format(firebirdAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName);
                case ProviderType.PostgreSQL:
                    return string.Format(postgreAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                case ProviderType.Oracle:
                    return string.Format(defaultAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                case ProviderType.SQLServer:
                    return string.Format(defaultAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                case ProviderType.Informix:
                case ProviderType.Odbc:
                    // With no default, the clause is cleared, so the column is added with its type
                    // alone.
                    if (newcid.DefaultValue.Length > 0)
                    {
                        notNullCondition = " DEFAULT '" + newcid.DefaultValue + "'" + notNullCondition;
                    }
                    else
                    {
                        notNullCondition = "";
                    }
                    return string.Format(defaultAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
                default:
                    return string.Format(defaultAddColumn, table.QualifiedName, newcid.QualifiedName, newcid.ColumnTypeName, notNullCondition);
            }
        }

        #endregion

        #region copy table methods
        /// <summary>
        /// Creates settings.newTableName from tableData using one provider-specific statement. A
        /// filter is applied only when copyStructureAndData is set and whereCondition is non-empty,
        /// and it is prefixed with WHERE.
        /// </summary>
        public bool CopyTable(DbTable tableData, CopyTableSettings settings)
        {
            string sql = "";
            string whereCondition = string.Empty;
            if (settings.copyStructureAndData && settings.whereCondition != string.Empty)
            { 
                whereCondition = "WHERE "+settings.whereCondition;
            }
            switch (provider.ProviderType)
            {
                // CREATE TABLE … SELECT copies rows. Choosing copyOnlyStructure replaces it with
                // CREATE TABLE … LIKE, which takes the source's definition without rows.
                case ProviderType.MySQL:
                    sql = String.Format("CREATE TABLE {0} SELECT * FROM {1} {2}", settings.newTableName, tableData.QualifiedName, whereCondition);
                    if (settings.copyOnlyStructure)
                        sql = String.Format("CREATE TABLE {0} LIKE {1}", settings.newTableName, tableData.QualifiedName);
                    break;
                case ProviderType.SQLServer:
                    // SELECT INTO with WHERE 1=2 matches no rows, so only the column layout is
                    // created. This replaces any user filter.
                    if (settings.copyOnlyStructure)
                        whereCondition = "  WHERE 1=2";
                    sql = string.Format("SELECT * INTO {0} FROM {1} {2}", settings.newTableName, tableData.QualifiedName,whereCondition);
                    break;
                case ProviderType.Odbc:
                    break;
                default:
                    // Uses CREATE TABLE … AS SELECT and reads the source through QuotedName, where
                    // the other branches use QualifiedName. As with SQL Server, 1=2 gives an empty
                    // copy.
                    if (settings.copyOnlyStructure)
                        whereCondition = "  where 1=2";
                    sql = string.Format("CREATE TABLE {0} AS SELECT * FROM {1} {2}", settings.newTableName, tableData.QuotedName,whereCondition);
                    break;
            }
            try
            {
                // The success message names both the source's qualified name and the new table
                // name as given in the settings.
                provider.ExecuteNonQuery(sql);
                ims.ShowInfoDialog(tableData.QualifiedName + " has been successfully copied to " + settings.newTableName);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
            return true;
        }
        #endregion

        #region relationship methods
        /// <summary>
        /// The drop text is produced by RelationData for the provider passed in, and it runs on
        /// that parameter rather than on the field.
        /// </summary>
        public bool DropRelation(DatabaseProvider provider, RelationData relData)
        {
            try
            {
                string sql = relData.GetDropCommand(provider);
                provider.ExecuteNonQuery(sql);
                ims.ShowInfoDialog("Table relation successfully dropped.");
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors DropRelation, with RelationData building the add command for the given provider.
        /// </summary>
        public bool CreateRelation(DatabaseProvider provider, RelationData relData)
        {
            try
            {
                string sql = relData.GetAddCommand(provider);
                provider.ExecuteNonQuery(sql);
                ims.ShowInfoDialog("Table relation successfully created.");
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
                return false;
            }
            return true;
        }
        #endregion 

        #region Table create, alter and drop sql query

        #region  Table create query
        // SQL (command text) to create a table
        const string tableBegin = "CREATE TABLE {0} (\n{1});";
        const string foreignKey = "FOREIGN KEY ({0}) REFERENCES {1}({2}),\n";
        #endregion

        #region alter table
        /// <summary>
        /// Placeholders: {0} table, {1} current column name, {2} new column name, {3} type. The
        /// caller appends the null and default clause after it.
        /// </summary>
        const string mysqlAlterColumnType = "ALTER TABLE {0} CHANGE {1} {2} {3}";
        const string postgreAlterColumnType = "ALTER TABLE {0} ALTER COLUMN {1} TYPE {2} ";
        const string firebirdAlterColumnType = "ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ";
        const string defaultAlterColumnType = "ALTER TABLE {0} ALTER  COLUMN {1} TYPE {2} ";
        const string oracleAlterColumnType = "ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ";
        const string informixAlterColumnType = "ALTER TABLE {0} MODIFY ( {1} {2} {3} ) ";
        const string sqlserverAlterColumnType = "ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ";
        #endregion

        #region alter column not null attributes
        const string postgreAlterNotNull = "ALTER TABLE {0} ALTER COLUMN {1} SET NOT {2} ";
        /// <summary>
        /// {2} receives the complete null-and-default clause, for example " NOT NULL  DEFAULT '0'".
        /// </summary>
        const string oracleAlterNotNull = "ALTER TABLE {0} MODIFY {1} {2} ";
        const string sqlserverAlterNotNull = "ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ";
        const string defaultAlterNotNull = "ALTER TABLE {0} ALTER COLUMN {1} {2} {3} ";
        #endregion

        #region drop column
        /// <summary>
        /// RESTRICT makes the drop fail instead of cascading when dependent objects exist.
        /// </summary>
        const string ingresDropColumn = "ALTER TABLE {0} DROP COLUMN {1} RESTRICT";
        const string defaultDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        /// <summary>
        /// The MySQL and Firebird forms leave out the COLUMN keyword after DROP.
        /// </summary>
        const string mysqlDropColumn = "ALTER TABLE {0} DROP {1}";
        const string firebirdDropColumn = "ALTER TABLE {0} DROP {1}";
        const string postgreDropColumn = "ALTER TABLE {0} DROP COLUMN {1} RESTRICT";
        const string oracleDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        const string informixDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        const string sqlserverDropColumn = "ALTER TABLE {0} DROP  COLUMN {1}";
        #endregion

        #region alter column name
        /// <summary>
        /// {3} is the column type and {4} is NULL or NOT NULL, because CHANGE redefines the column
        /// while renaming it.
        /// </summary>
        const string mysqlAlterColumn = "ALTER TABLE {0} CHANGE {1} {2} {3} {4}";
        /// <summary>
        /// Firebird renames a column through ALTER COLUMN … TO rather than RENAME COLUMN.
        /// </summary>
        const string firebirdAlterColumn = "ALTER TABLE {0} ALTER COLUMN {1}  TO {2}";
        const string oracleAlterColumn = "ALTER TABLE {0} RENAME COLUMN {1}  TO {2}";
        const string postgresdAlterColumn = "ALTER TABLE {0} RENAME COLUMN {1}  TO {2}";
        #endregion

        #region add column
        /// <summary>
        /// Placeholders: {0} table, {1} column, {2} type, {3} null-and-default clause built by
        /// GetAddColumnCommand.
        /// </summary>
        const string mysqlAddColumn = "ALTER TABLE {0} ADD {1} {2} {3}";
        const string informixAddColumn = "ALTER TABLE {0} ADD {1} {2} {3}";
        const string firebirdAddColumn = "ALTER TABLE {0} ADD {1} {2}";
        /// <summary>
        /// The PostgreSQL form spells out ADD COLUMN and takes the same four placeholders as the
        /// default template.
        /// </summary>
        const string postgreAddColumn = "ALTER TABLE {0} ADD COLUMN {1} {2} {3}";
        const string defaultAddColumn = "ALTER TABLE {0} ADD {1} {2} {3}";
        #endregion
        #endregion
        #endregion
    }
}
