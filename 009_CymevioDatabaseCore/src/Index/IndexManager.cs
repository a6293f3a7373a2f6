/*
 * Creates, edits and drops table indexes by building SQL from a DbIndex's name, table, columns and
 * uniqueness, then running it on the provider passed to each call. Every operation catches any
 * exception, shows it in an error dialog and returns false. The overloads that take ignoreMsg skip
 * the success dialog. This lets EditIndex chain DeleteIndex and CreateIndex on SQLite without
 * extra dialogs. Other providers are edited with a single ALTER TABLE statement.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;

namespace Cymevio.Database.Core.Index
{
    public class IndexManager
    {
        /// <summary>
        /// Used for every success and error dialog. The provider is not stored here and is passed
        /// in on each call.
        /// </summary>
        private readonly IMessageService ims;

        public IndexManager(IMessageService ims)
        {
            this.ims = ims;
        }

        /// <summary>
        /// Shows the success dialog. Call the three-argument overload to suppress it.
        /// </summary>
        public bool CreateIndex(DatabaseProvider provider, DbIndex DbIndex)
        {
            return CreateIndex(provider, DbIndex, false);
        }

        public bool CreateIndex(DatabaseProvider provider, DbIndex DbIndex, bool ignoreMsg)
        {
            try
            {
                string sqlQuery = "CREATE {0} INDEX {1} ON {2}({3})";
                string columns = "";
                // Joins the columns with commas and then trims the trailing one, so ["a","b"]
                // becomes "a,b". An empty Columns list yields "t()".
                foreach (string column in DbIndex.Columns)
                {
                    columns = columns + column + ",";
                }
                columns = columns.TrimEnd(',');
                // A non-unique index puts a space in the UNIQUE slot, which gives "CREATE
                // INDEX".
                string indexType = DbIndex.Unique ? "UNIQUE" : " ";
                // Example: Name ix, TableName t, Unique true and columns a and b give "CREATE
                // UNIQUE INDEX ix ON t(a,b)".
                string sqlCmd = string.Format(sqlQuery, indexType, DbIndex.Name, DbIndex.TableName, columns);
                provider.ExecuteNonQuery(sqlCmd);

                // ignoreMsg suppresses only this success message. Errors still show their dialog.
                if (!ignoreMsg)
                {
                    ims.ShowInfoDialog("The index '" + DbIndex.Name + "' successfully created.");
                }


                return true;
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
                return false;
            }
        }

        public bool EditIndex(DatabaseProvider provider, DbIndex DbIndex)
        {
            try
            {
                // SQLite has no ALTER TABLE ... DROP INDEX, so the index is dropped and recreated;
                // both steps run silently and a failure there returns false after its own error
                // dialog, without the "updated" dialog.
                if (provider.ProviderType == ProviderType.SQLite)
                {
                    // The check short-circuits: a failed drop skips the create. If the create
                    // fails, the old index has already been dropped.
                    if (!DeleteIndex(provider, DbIndex, true) || !CreateIndex(provider, DbIndex, true))
                    {
                        return false;
                    }
                }
                else
                {
                    // Drops and re-adds the index under the same name in one statement, for
                    // example "ALTER TABLE t DROP INDEX ix, ADD UNIQUE INDEX ix (a,b)".
                    string sqlQuery = "ALTER TABLE {0} DROP INDEX {1}, ADD {2} INDEX {3} ({4})";
                    string columns = "";
                    foreach (string column in DbIndex.Columns)
                    {
                        columns = columns + column + ",";
                    }
                    columns = columns.TrimEnd(',');
                    string indexType = DbIndex.Unique ? "UNIQUE" : " ";
                    string sqlCmd = string.Format(sqlQuery, DbIndex.TableName, DbIndex.Name, indexType, DbIndex.Name, columns);
                    provider.ExecuteNonQuery(sqlCmd);
                }

                // Both branches reach this line on success. Unlike CreateIndex and DeleteIndex,
                // EditIndex has no way to suppress this dialog.
                ims.ShowInfoDialog("The index '" + DbIndex.Name + "' successfully updated.");


                return true;
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
                return false;
            }
        }

        public bool DeleteIndex(DatabaseProvider provider, DbIndex DbIndex)
        {
            return DeleteIndex(provider, DbIndex, false);
        }



        public bool DeleteIndex(DatabaseProvider provider, DbIndex DbIndex, bool ignoreMsg)
        {
            try
            {
                string sqlCmd = "";
                // MySQL and SQL Server name the table, as in "DROP INDEX ix ON t". SQLite and
                // every other type drop the index by name alone.
                switch (provider.ProviderType)
                {
                    case ProviderType.MySQL:
                        sqlCmd = string.Format("DROP INDEX {0} ON {1}", DbIndex.Name, DbIndex.TableName);
                        break;
                    case ProviderType.SQLite:
                        sqlCmd = string.Format("DROP INDEX {0}", DbIndex.Name);
                        break;
                    case ProviderType.SQLServer:
                        sqlCmd = string.Format("DROP INDEX {0} ON {1}", DbIndex.Name, DbIndex.TableName);
                        break;
                    default:
                        sqlCmd = string.Format("DROP INDEX {0}", DbIndex.Name);
                        break;
                }

                // Runs through ExecuteCommand, whereas CreateIndex and the ALTER path use
                // ExecuteNonQuery.
                provider.ExecuteCommand(sqlCmd);


                if (!ignoreMsg)
                {
                    ims.ShowInfoDialog("The index '" + DbIndex.Name + "' successfully deleted.");
                }


                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }
    }
}
