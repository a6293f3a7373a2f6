/*
 * Hosts a saved or ad hoc data search as a work control. InitControl takes the search definition
 * from the hint or the project item and shows it in a property grid, where edits mark the control
 * dirty. DoSearch gets the target table's column layout and hands provider, layout and definition
 * to a SearchManager created on first use. The result comes back through
 * searchManager_OnSearchResultEvent, which re-enables the Search button, fills the grid or reports
 * the error, and raises Searched. Save writes the definition back into the project item.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;

namespace Cymevio.Database.Shared.Win.Search
{
    /// <summary>
    /// A data search (.dsearch): its definition (table, conditions or full-text words) in a property
    /// grid, Search runs it on the connection with SearchManager and lists the rows found; Save stores
    /// the definition in the project item.
    /// </summary>
    public class SearchControl : BaseWorkControlWin
    {
        private readonly PropertyGrid definitionGrid = new PropertyGrid();
        private readonly DataGridView resultGrid = new DataGridView();
        private readonly ToolStripButton btnSearch = new ToolStripButton("Search");
        private readonly ToolStripLabel lbStatus = new ToolStripLabel();
        /// <summary>
        /// Created on the first search and reused, so its handlers are attached only once; it is
        /// disposed with the control.
        /// </summary>
        private SearchManager searchManager;
        private SearchDefinition definition = new SearchDefinition();

        public SearchControl()
        {
            ToolStrip toolStrip = new ToolStrip();
            btnSearch.Click += (s, e) => DoSearch();
            toolStrip.Items.Add(btnSearch);
            toolStrip.Items.Add("Save", null, (s, e) => Save());
            toolStrip.Items.Add(lbStatus);

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 180 };
            definitionGrid.Dock = DockStyle.Fill;
            // Any property edit marks the control dirty until Save clears it.
            definitionGrid.PropertyValueChanged += (s, e) => IsDirty = true;
            resultGrid.Dock = DockStyle.Fill;
            resultGrid.ReadOnly = true;
            resultGrid.AllowUserToAddRows = false;
            split.Panel1.Controls.Add(definitionGrid);
            split.Panel2.Controls.Add(resultGrid);

            Controls.Add(split);
            Controls.Add(toolStrip);
        }

        public SearchDefinition Definition
        {
            get { return definition; }
        }

        /// <summary>
        /// The hint is the definition itself (a table's Search command) or the project item of a
        /// saved search.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);

            // A definition passed as the hint takes precedence; the project item is used only when
            // there is no such hint.
            if (hint is SearchDefinition)
                definition = (SearchDefinition)hint;
            else if (ProjectItem != null)
            {
                // The item's data is used as is when it already is a definition; otherwise its
                // stream is deserialized. An empty stream keeps the default definition.
                if (ProjectItem.Data is SearchDefinition)
                    definition = (SearchDefinition)ProjectItem.Data;
                else if (ProjectItem.DataAsStream != null && ProjectItem.DataAsStream.Length > 0)
                    definition = ProjectItem.Deserialize<SearchDefinition>();
                // Falls back to the project item's provider only when the base initialization left
                // none.
                if (DbProvider == null)
                    DbProvider = ProjectItem.DbProvider;
            }
            // Set after every branch, so the grid edits the same instance that DoSearch and Save
            // use.
            definitionGrid.SelectedObject = definition;
        }

        /// <summary>
        /// Starts the search; the rows found are shown when it ends (Searched is raised then).
        /// </summary>
        public void DoSearch()
        {
            if (DbProvider == null)
            {
                lbStatus.Text = "No connection.";
                return;
            }

            // Keeps FullTextSearch in step with the chosen SearchType before the manager reads the
            // definition.
            definition.FullTextSearch = definition.SearchType == SearchFunction.FullTextSearch;
            // Clone copies only the result's columns, not its rows, giving the manager the table's
            // layout.
            DataTable schema = DbProvider.ExecuteQuery(definition.TableName, DbProvider.GetSelectCmd(definition.Schema, definition.TableName, null), 1, 1).Clone();

            if (searchManager == null)
            {
                searchManager = new SearchManager();
                // Progress messages go straight to the status label.
                searchManager.OnSearchEvent += (source, step, msg) => lbStatus.Text = msg;
                searchManager.OnSearchResultEvent += searchManager_OnSearchResultEvent;
            }
            // Stays disabled until the result event arrives, so a second search cannot start from
            // the button while one runs.
            btnSearch.Enabled = false;
            searchManager.DoSearch(DbProvider, schema, definition);
        }

        public event Action<DataTable, Exception> Searched;

        /// <summary>
        /// Both outcomes re-enable the button and raise Searched. On failure the previous results
        /// stay in the grid.
        /// </summary>
        private void searchManager_OnSearchResultEvent(object source, DataTable result, Exception exp)
        {
            btnSearch.Enabled = true;
            if (exp != null)
            {
                lbStatus.Text = exp.Message;
                // When ims is set, the error is also shown in a dialog through it.
                if (ims != null)
                    ims.ShowErrorDialog(exp);
            }
            else
            {
                resultGrid.DataSource = result;
                // Reports the row count, for example "3 row(s) found.".
                lbStatus.Text = result.Rows.Count + " row(s) found.";
            }
            Searched?.Invoke(result, exp);
        }

        /// <summary>
        /// Stores the definition in the project under the item's name; a search that is no project
        /// item has nothing to save.
        /// </summary>
        public override bool Save()
        {
            // With no project item or project service there is nothing to write, and true is still
            // returned.
            if (ProjectItem == null || projectService == null)
                return true;

            // The item's data is replaced first; the item is then serialized and written under the
            // module name and the item's name.
            ProjectItem.Data = definition;
            projectService.SaveFile(ModuleName, ProjectItem.Name, ProjectItem.Serialize<SearchDefinition>(), null, null);
            IsDirty = false;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The manager exists only if a search was run.
            if (disposing && searchManager != null)
                searchManager.Dispose();
            base.Dispose(disposing);
        }
    }
}
