/*
 * Searches the checked tables of the connection for text. InitControl lists every table and checks
 * each one. Search reads each checked table in full through its select command. It filters the
 * rows in memory with the search engine, using a definition built from the text and the Fuzzy box.
 * Each table with matches becomes one table of the returned DataSet and one result tab.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;

namespace Cymevio.Database.Shared.Win.Search
{
    /// <summary>
    /// Full-text search over the checked tables: every row holding one of the words (or, fuzzy,
    /// a word close to the text) is listed, one result page per table.
    /// </summary>
    public class FullTextSearchControl : BaseWorkControlWin
    {
        private readonly CheckedListBox tableList = new CheckedListBox { Dock = DockStyle.Left, Width = 220, CheckOnClick = true };
        private readonly TextBox searchText = new TextBox { Width = 300 };
        private readonly CheckBox fuzzyCheck = new CheckBox { Text = "Fuzzy", AutoSize = true };
        private readonly TabControl resultTabs = new TabControl { Dock = DockStyle.Fill };

        public FullTextSearchControl()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(searchText);
            bar.Controls.Add(fuzzyCheck);
            var searchButton = new Button { Text = "Search" };
            searchButton.Click += delegate
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Search(searchText.Text);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            };
            bar.Controls.Add(searchButton);
            Controls.Add(resultTabs);
            Controls.Add(tableList);
            Controls.Add(bar);
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            // Clears the list before filling it, so a repeated InitControl does not list tables
            // twice. Every table starts checked.
            tableList.Items.Clear();
            if (DbProvider != null)
                foreach (var table in DbProvider.GetDbObjects(DbObjectType.Table, null, false))
                    tableList.Items.Add(table.Name, true);
        }

        /// <summary>
        /// Searches the checked tables for the text; the result holds one table per searched table
        /// that has matches.
        /// </summary>
        public DataSet Search(string text)
        {
            // A new definition is built for each search, so the Fuzzy setting is read at the time
            // of the click.
            var sd = new SearchDefinition { FullTextSearch = true, FuzzySearch = fuzzyCheck.Checked };
            sd.SearchType = SearchFunction.FullTextSearch;
            // A null text searches for an empty string.
            sd.Search.SearchText = text ?? string.Empty;
            var engine = new SearchEngine();
            var result = new DataSet("FullTextSearch");
            // Old result tabs are removed, so results from earlier searches do not pile up.
            resultTabs.TabPages.Clear();
            foreach (var item in tableList.CheckedItems)
            {
                string tableName = item.ToString();
                // Loads every row of the table, and the filtering happens afterwards in memory.
                var data = DbProvider.ExecuteQuery(tableName, DbProvider.GetSelectCmd(tableName, (DbObject)null));
                var found = engine.FullSearch(data, sd);
                // Tables without matches get neither a tab nor a table in the result.
                if (found.Rows.Count == 0)
                    continue;
                found.TableName = tableName;
                // A DataTable can belong to only one DataSet, and adding it to a second one
                // throws. So it is detached from the engine's set first.
                if (found.DataSet != null)
                    found.DataSet.Tables.Remove(found);
                result.Tables.Add(found);
                // The tab title shows the match count, for example "Orders (12)".
                var page = new TabPage(tableName + " (" + found.Rows.Count + ")");
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = found });
                resultTabs.TabPages.Add(page);
            }
            return result;
        }
    }
}
