/*
 * Creates, changes and drops table indexes by building SQL text from an IndexData and running it
 * on the given provider. Each public operation catches its own exceptions, shows them through the
 * message service and returns false, so callers only see success or failure. For SQLite, EditIndex
 * reuses DeleteIndex and CreateIndex with dialogs suppressed. For other providers it sends a
 * single ALTER TABLE statement.
 */
using System;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database.Index
{
    public class IndexManager
    {

        /// <summary>
        /// Only used to show dialogs. The provider is passed to each call instead of being stored.
        /// </summary>
        private IMessageService ims;

        public IndexManager(IMessageService ims)
        {
            this.ims = ims;
        }

        public bool CreateIndex(DatabaseProvider provider, IndexData indexData)
        {
            // Shows the success dialog. Call the three-argument overload with true to suppress it.
            return CreateIndex(provider, indexData, false);
        }

        public bool CreateIndex(DatabaseProvider provider, IndexData indexData, bool ignoreMsg)
        {
            try
            {
                const string sql = "CREATE {0} INDEX {1} ON {2}({3})";
                string arg = "";
                // Joins the columns with commas. For columns a and b, arg becomes "a,b" once the
                // trailing comma is trimmed.
                foreach (string column in indexData.Columns)
                    arg += column + ",";
                arg = arg.TrimEnd(',');
                // A non-unique index gets a single space, which only widens the gap between CREATE
                // and INDEX.
                var unique = indexData.Unique ? "UNIQUE" : " ";

                // A unique index ix on table t with columns a and b gives CREATE UNIQUE INDEX ix
                // ON t(a,b).
                var cmdSql = String.Format(sql, unique, indexData.Name, indexData.TableName, arg);

                provider.ExecuteCommand(cmdSql);

                // ignoreMsg silences only the success message. Failures always show an error
                // dialog.
                if (!ignoreMsg)
                {
                    ims.ShowInfoDialog("The index '" + indexData.Name + "' successfully created.");
                }

                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }

        public bool EditIndex(DatabaseProvider provider, IndexData indexData)
        {
            try
            {
                // This branch drops and recreates the index with dialogs suppressed. Each call
                // catches its own error and shows it. If either fails, this branch returns false.
                if (provider.ProviderType == ProviderType.SQLite)
                {
                    if (!DeleteIndex(provider, indexData, true))
                        return false;
                    if (!CreateIndex(provider, indexData, true))
                        return false;
                    ims.ShowInfoDialog("The index '" + indexData.Name + "' successfully updated.");
                    return true;
                }
                // Drops and re-adds the index in one statement, with indexData.Name filling both
                // name slots so the name stays the same.
                const string sql = "ALTER TABLE {0} DROP INDEX {1}, ADD {2} INDEX {3} ({4})";
                string arg = "";
                foreach (string column in indexData.Columns)
                    arg += column + ",";
                arg = arg.TrimEnd(',');
                var unique = indexData.Unique ? "UNIQUE" : " ";

                // A non-unique index ix on table t with column a gives ALTER TABLE t DROP INDEX
                // ix, ADD   INDEX ix (a).
                var cmdSql = String.Format(sql, indexData.TableName, indexData.Name, unique, indexData.Name, arg);

                provider.ExecuteCommand(cmdSql);

                ims.ShowInfoDialog("The index '" + indexData.Name + "' successfully updated.");

                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }

        public bool DeleteIndex(DatabaseProvider provider, IndexData indexData)
        {
            return DeleteIndex(provider, indexData, false);
        }

        public bool DeleteIndex(DatabaseProvider provider, IndexData indexData, bool ignoreMsg)
        {
            try
            {
                var sql = "";
                switch (provider.ProviderType)
                {
                    // MSAccess and MySQLServer need the table named with ON. SQLite and all other
                    // types drop by index name alone, as in DROP INDEX ix.
                    case ProviderType.MSAccess:
                        sql = String.Format("DROP INDEX {0} ON {1}", indexData.Name, indexData.TableName);
                        break;
                    case ProviderType.SQLite:
                        sql = String.Format("DROP INDEX {0}", indexData.Name);
                        break;
                    case ProviderType.MySQLServer:
                        sql = String.Format("DROP INDEX {0} ON {1}", indexData.Name, indexData.TableName);
                        break;
                    default:
                        sql = String.Format("DROP INDEX {0}", indexData.Name);
                        break;
                }

                provider.ExecuteCommand(sql);

                if (!ignoreMsg)
                {
                    ims.ShowInfoDialog("The index '" + indexData.Name + "' successfully deleted.");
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
