/*
 * Lists the project's connections with their provider and a star on the active one, and every
 * button works through the connection service. Each row keeps its ConnectionData in the item's
 * Tag, which WithSelected reads back for Edit, Remove, Connect, Disconnect and double-click. After
 * each action the list is rebuilt from the project, so it shows the service's new state.
 */
using System;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Framework.Dialogs
{
    /// <summary>
    /// The project's connections as a list, with new, edit, remove, connect and disconnect done by
    /// the connection service.
    /// </summary>
    public class DbConnectionControl : BaseWorkControlWin
    {
        private readonly ListView connectionList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };

        public DbConnectionControl()
        {
            connectionList.Columns.Add("Connection", 220);
            connectionList.Columns.Add("Provider", 140);
            connectionList.Columns.Add("Active", 60);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            // New needs no selection, so it calls the service directly and refreshes the list
            // itself instead of going through WithSelected.
            AddButton(bar, "New", delegate { connService.AddConnection(this); RefreshList(); });
            AddButton(bar, "Edit", delegate { WithSelected(cd => connService.EditConnection(this, cd)); });
            AddButton(bar, "Remove", delegate { WithSelected(cd => connService.RemoveConnection(cd)); });
            AddButton(bar, "Connect", delegate { WithSelected(cd => connService.Connect(cd)); });
            AddButton(bar, "Disconnect", delegate { WithSelected(cd => connService.Disconnect(cd)); });
            // Double-clicking a row connects it, the same as the Connect button.
            connectionList.DoubleClick += delegate { WithSelected(cd => connService.Connect(cd)); };
            Controls.Add(connectionList);
            // The bar is added after the list so it docks to the top first, and the list then
            // fills the remaining space.
            Controls.Add(bar);
        }

        private static void AddButton(Control bar, string text, EventHandler click)
        {
            var button = new Button { Text = text };
            button.Click += click;
            bar.Controls.Add(button);
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            // Fills the list right after the base set-up, so the control shows the connections as
            // soon as it is initialised.
            RefreshList();
        }

        public void RefreshList()
        {
            connectionList.Items.Clear();
            // Without a project the list simply stays empty.
            if (projectService == null || projectService.Project == null)
                return;
            foreach (ConnectionData cd in projectService.Project.ConnectionContainer.Connections)
            {
                // The third column shows a star only on the row equal to the service's active
                // connection.
                var item = new ListViewItem(new[] { cd.ConnectionName, cd.ProviderType.FirstName(), cd == connService.ActiveConnection ? "*" : string.Empty });
                item.Tag = cd;
                connectionList.Items.Add(item);
            }
        }

        private void WithSelected(Action<ConnectionData> action)
        {
            // Nothing happens when no row is selected. MultiSelect is off, so at most one row can
            // be selected.
            if (connectionList.SelectedItems.Count == 0)
                return;
            try
            {
                action((ConnectionData)connectionList.SelectedItems[0].Tag);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            // The refresh runs even when the action threw, so the list matches whatever state the
            // service was left in.
            RefreshList();
        }
    }
}
