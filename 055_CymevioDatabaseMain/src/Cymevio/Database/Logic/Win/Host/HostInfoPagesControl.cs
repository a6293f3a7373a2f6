/*
 * Base for host-info controls that show server details as tabs of read-only grids. PopulateData
 * rebuilds everything on each call. It clears the tabs and the Pages map, adds a Server page from
 * the provider, and then calls the subclass's AddPages. Each AddPage stores its table in Pages
 * under the title and adds a tab that shows it.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// Host information shown as pages of tables: each engine's control fills the pages from its
    /// info manager in PopulateData.
    /// </summary>
    public abstract class HostInfoPagesControl : BaseHostInfoControl
    {
        private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };

        protected HostInfoPagesControl()
        {
            Controls.Add(pages);
        }

        /// <summary>
        /// The tables shown, by page title.
        /// </summary>
        public Dictionary<string, DataTable> Pages { get; } = new Dictionary<string, DataTable>();

        public override void PopulateData(DatabaseProvider provider, IMainService mainService)
        {
            base.PopulateData(provider, mainService);
            pages.TabPages.Clear();
            Pages.Clear();
            // Key-value information becomes a two-column Property/Value table. A missing
            // ConnectionData gives an empty connection name.
            AddPage("Server", new Dictionary<string, string>
            {
                { "Connection", provider.ConnectionData != null ? provider.ConnectionData.ConnectionName : string.Empty },
                { "Provider", provider.ProviderType.FirstName() },
                { "Database", provider.CurrentDatabaseName },
                { "Server", provider.ServerInfo }
            });
            AddPages(provider);
        }

        protected abstract void AddPages(DatabaseProvider provider);

        protected void AddPage(string title, IDictionary<string, string> info)
        {
            // A null dictionary or table adds no page, so an info manager with nothing to show
            // simply leaves its tab out.
            if (info == null)
                return;
            var table = new DataTable(title);
            table.Columns.Add("Property");
            table.Columns.Add("Value");
            foreach (var pair in info)
                table.Rows.Add(pair.Key, pair.Value);
            AddPage(title, table);
        }

        protected void AddPage(string title, DataTable table)
        {
            if (table == null)
                return;
            Pages[title] = table;
            var page = new TabPage(title);
            page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = table });
            pages.TabPages.Add(page);
        }
    }
}
