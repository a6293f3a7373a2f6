/*
 * Lists the stored procedures of the provider's current database in a list view and shows the
 * selected one's properties in the side property grid. The constructor builds the designer UI;
 * InitEditor must run next, because it creates procedureManager and sets the initial button state.
 * Each list item keeps its ProcedureData in Tag and the procedure name in Name, and every handler
 * reads the selection back through these two values. Opening editors, executing, showing details
 * and reloading are handed to mainService, while dropping a procedure goes through
 * procedureManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Core.Database.Procedure;
using Cymevio.Database.Logic.Gui.Snippet;
using Cymevio.Database.Logic.Sql;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Main.Service;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Shared.Win;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Controls
{
    public partial class ProcedureManagerControl : BaseWorkControl
    {
        /// <summary>
        /// Created in InitEditor and null before it, so deleting depends on InitEditor having run.
        /// </summary>
        private ProcedureManager procedureManager;

        public ProcedureManagerControl()
        {
            Initialize();
            // Initialize sets View.Details; the saved application setting then replaces that
            // default.
            listView.View = ApplicationSettings.Current.ManagerListView;
        }

        public override void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitEditor(provider, parentForm, ifsp, hint);
            // Created after the base InitEditor call and given this control's provider and ims
            // fields.
            procedureManager = new ProcedureManager(this.provider, ims);
            // Nothing is selected yet, so this disables Delete, Edit and Parameters.
            UpdateButtons();
        }

        public void AddItems()
        {
            // An empty filter means every procedure in the current database is listed.
            AddItems("");
            SelectFirstItem(listView);
        }

        public void AddItems(string filter)
        {
            listView.BeginUpdate();
            // The list is cleared before loading, so if loading fails it holds only the procedures
            // added before the error.
            listView.Items.Clear();
            // The filter is a case-insensitive name prefix: "get" matches "GetUser" but not
            // "UserGet".
            bool filtered = filter.Length > 0;
            try
            {
                // The inner catch shows load errors in a dialog. The outer finally pairs EndUpdate
                // with BeginUpdate even if that dialog throws.
                try
                {
                    foreach (ProcedureData procedure in provider.Server.CurrentDatabase.Procedures)
                    {
                        if (filtered)
                        {
                            if (procedure.Name.StartsWith(filter, StringComparison.OrdinalIgnoreCase))
                                AddItem(procedure);
                        }
                        else
                            AddItem(procedure);
                    }
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog("Error while loading procedures", ex);
                }
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        public ListViewItem GetSelectedItem()
        {
            if (listView.SelectedItems.Count != 0)
                return listView.SelectedItems[0];
            // Null means nothing is selected; callers check for it before using the item.
            return null;
        }

        public void AddItem(ListViewItem item)
        {
            // The item is added as it is, and the count label is not updated here.
            listView.Items.Add(item);
        }

        public void AddItem(DbBaseData item)
        {
            ProcedureData procedure = item as ProcedureData;
            // Image index 0 is the first entry of both image lists. Tag holds the data object that
            // the property grid and handlers read back, Name is the key used for dropping and
            // selecting, and the two subitems fill the Schema and Catalog columns in that order.
            ListViewItem listItem = new ListViewItem(item.Name, 0);
            listItem.Tag = item;
            listItem.Name = item.Name;
            listItem.SubItems.Add(procedure.Schema);
            listItem.SubItems.Add(procedure.Catalog);
            listView.Items.Add(listItem);
            // The count label is updated for each item, so a filtered reload refreshes it once per
            // match.
            RefreshItems();
        }

        /// <summary>
        /// Batch version: it builds every item first, adds them in one AddRange, selects the first
        /// and updates the count label once.
        /// </summary>
        public void AddItems(List<DbBaseData> items)
        {
            listView.BeginUpdate();
            List<ListViewItem> listItems = new List<ListViewItem>(items.Count);
            foreach (DbBaseData item in items)
            {
                ProcedureData procedure = item as ProcedureData;
                ListViewItem listItem = new ListViewItem(item.Name, 0);
                listItem.Name = item.Name;
                listItem.Tag = item;
                listItem.SubItems.Add(procedure.Schema);
                listItem.SubItems.Add(procedure.Catalog);
                listItems.Add(listItem);
            }
            listView.Items.AddRange(listItems.ToArray());
            SelectFirstItem(listView);
            listView.EndUpdate();
            RefreshItems();
        }

        public void DeleteItem(ListViewItem item)
        {
        }

        private void miList_Click(object sender, EventArgs e)
        {
            listView.View = View.List;
        }

        private void miTile_Click(object sender, EventArgs e)
        {
            listView.View = View.LargeIcon;
        }

        private void miDetail_Click(object sender, EventArgs e)
        {
            listView.View = View.Details;
        }

        /// <summary>
        /// The property grid shows the Tag of the first selected item, or is cleared when nothing
        /// is selected.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
            if (listView.SelectedItems.Count > 0)
            {
                propertyGrid.SelectedObject = listView.SelectedItems[0].Tag;
                return;
            }
            propertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Only these three buttons depend on the selection; New, Refresh and the Execute buttons
        /// stay enabled.
        /// </summary>
        private void UpdateButtons()
        {
            if (listView.SelectedItems.Count == 0)
            {
                gbDelete.Enabled = false;
                gbEdit.Enabled = false;
                gbParameter.Enabled = false;
                return;
            }
            gbDelete.Enabled = true;
            gbEdit.Enabled = true;
            gbParameter.Enabled = true;
        }

        /// <summary>
        /// Each assignment can raise SelectedIndexChanged, so the buttons and property grid are
        /// updated once per item.
        /// </summary>
        private void miSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView.Items)
                item.Selected = true;
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshProcedures();
        }

        private void RefreshProcedures()
        {
            // Reloading is handed to mainService; this method does not rebuild the list itself.
            mainService.PopulateProcedures();
        }

        public void RefreshItems()
        {
            // For example, three items give "3 Procedure(s)".
            LblInfo.Text = string.Concat(listView.Items.Count, " Procedure(s)");
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The template picker opens on the SQL "Procedure" snippet path. If it is cancelled,
            // no editor is opened.
            string snippetPath = ApplicationManager.GetSnippetPath(QueryType.Sql, "Procedure");
            bool cancelled = false;
            string text = TemplateManager.ShowTemplateManager(this, snippetPath, "Procedure", out cancelled);
            if (!cancelled)
                mainService.AddQueryControl<SqlQueryControl>(null, "New", "New Procedure", text);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
                return;
            ListViewItem item = listView.SelectedItems[0];
            ProcedureData procedure = item.Tag as ProcedureData;
            string name = procedure.Name;
            // Opens an SQL editor titled with the procedure name and preloaded with its stored
            // definition.
            mainService.AddQueryControl<SqlQueryControl>(null, "Edit", name, procedure.Definition);
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
                return;
            string names = "";
            foreach (ListViewItem item in listView.SelectedItems)
                names = names + item.Name + ", ";
            // Builds the list of names to confirm: "A, B, " is trimmed to "A, B".
            names = names.TrimEnd(',', ' ');
            DialogResult result = ims.ShowQuestionDialog(string.Format(Localized.DeleteProcedure, names));
            if (result == DialogResult.Yes)
            {
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    // Only procedures whose drop succeeds are removed from the list and from
                    // mainService's data; the others stay listed.
                    if (procedureManager.DropDbObject(item.Name))
                    {
                        listView.Items.Remove(item);
                        mainService.DropDbObjectData(item.Tag as ProcedureData);
                    }
                }
                // A single reload after the loop runs whether or not each drop succeeded.
                RefreshProcedures();
            }
        }

        protected void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking and the Input Output execute menu both open the same view.
            ViewSelectedProcedure();
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            ViewSelectedProcedure();
        }

        private void ViewSelectedProcedure()
        {
            if (listView.SelectedItems.Count == 0)
                return;
            // Only the first selected procedure is opened, and mainService receives only its name.
            ListViewItem item = listView.SelectedItems[0];
            ((IDataService)mainService).SelectProcedure(item.Name);
        }

        protected void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing happens when no item is selected.
            ListViewItem item = GetSelectedItem();
            if (item != null)
                mainService.ShowProperties("Procedure", item.Tag, item.Name);
        }

        protected void RefreshList()
        {
            AddItems();
        }

        private ProcedureData GetSelectedProcedure()
        {
            ListViewItem item = GetSelectedItem();
            if (item == null)
                return null;
            return item.Tag as ProcedureData;
        }

        private void miCreateScript_Click(object sender, EventArgs e)
        {
            CopyProcedureSql(SqlStatement.Create);
        }

        private void CopyProcedureSql(SqlStatement statement)
        {
            ProcedureData procedure = GetSelectedProcedure();
            if (procedure == null)
                return;
            // The provider generates a create script for the procedure, and that script is put on
            // the clipboard.
            string sql = SqlCreatorFactory.GetProcedureSql(provider, SqlStatement.Create, procedure);
            CopytoClipboard(sql);
        }

        private void miCopyDefinition_Click(object sender, EventArgs e)
        {
            ProcedureData procedure = GetSelectedProcedure();
            if (procedure == null)
                return;
            // Copies the stored definition text as it is, without generating any SQL.
            CopytoClipboard(procedure.Definition);
        }

        private void miParameter_Click(object sender, EventArgs e)
        {
            ShowParameters();
        }

        private void ShowParameters()
        {
            ProcedureData procedure = GetSelectedProcedure();
            if (procedure == null)
                return;
            try
            {
                // Parameters are fetched before the dialog opens. An error here or in the dialog
                // goes to the error dialog, and the using block disposes the form either way.
                DataTable parameters = provider.GetProcedurePrameters(procedure);
                using (ProcedureParametersForm form = new ProcedureParametersForm(procedure.Name))
                {
                    form.PopulateData(parameters);
                    form.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void buttonBar_ItemClick(object sender, EventArgs e)
        {
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Each text change rebuilds the whole list with the box text as a name prefix; an
            // empty box lists every procedure again.
            AddItems(txtSearch.Text);
        }

        private void miExecute_Click(object sender, EventArgs e)
        {
            ProcedureData procedure = GetSelectedProcedure();
            if (procedure == null)
                return;
            // Opens an execute workbench control with the selected procedure's name passed as its
            // hint.
            mainService.AddWorkbenchControl<SPExecuteControl>(null, "ExecuteProcedure", "Execute Procedure", true, procedure.Name);
        }

        private void miExecuteText_Click(object sender, EventArgs e)
        {
            // Same workbench, but with an empty name, so no procedure is passed in.
            mainService.AddWorkbenchControl<SPExecuteControl>(null, "ExecuteProcedure", "Execute Procedure", true, string.Empty);
        }
    }
}
