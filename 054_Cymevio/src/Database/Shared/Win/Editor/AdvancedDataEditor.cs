/*
 * A table data editor tab. LoadData fetches the table's rows through the provider into one
 * DataTable, which both the grid and the row editor bind to. Grid selection moves the row editor,
 * and the row editor calls GoToRow to move the grid; the syncing flag keeps the two from echoing
 * each other. Save commits pending grid edits and passes the table to SaveTable, while Reload
 * fetches the data again and replaces the table, dropping unsaved edits. InitControl needs a
 * ConnectionData and a DbTable passed as data.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.DataEdit;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// Data editor tab of a table: the rows in a grid, the current row in the form editor beside
    /// it, Save writes the changes back to the table.
    /// </summary>
    public class AdvancedDataEditor : BaseWorkControlWin
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true };
        private readonly DataEditorControl rowEditor = new DataEditorControl { Dock = DockStyle.Right, Width = 360 };
        private readonly ToolStrip toolStrip = new ToolStrip();
        private DbTable table;
        private DataTable data;
        /// <summary>
        /// True while GoToRow moves the grid, so that the SelectionChanged handler does not send
        /// the position back to the row editor.
        /// </summary>
        private bool syncing;

        public AdvancedDataEditor()
        {
            var save = new ToolStripButton("Save");
            save.Click += (s, e) => SaveData();
            var reload = new ToolStripButton("Reload");
            reload.Click += (s, e) => LoadData();
            toolStrip.Items.AddRange(new ToolStripItem[] { save, reload });
            grid.SelectionChanged += (s, e) =>
            {
                if (!syncing && grid.CurrentRow != null)
                    rowEditor.GoToPosition(grid.CurrentRow.Index);
            };
            rowEditor.EditorControl = this;
            Controls.Add(grid);
            // The Fill grid is added first and the strip last, so the strip, then the row editor
            // and the splitter on the right, take their edges before the grid fills the remaining
            // space.
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(rowEditor);
            Controls.Add(toolStrip);
        }

        /// <summary>
        /// Opened as a workbench tab for the table in data.
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd, Form parentForm, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            base.InitControl(module, cd, parentForm, dockItem, ifsp, pitem, data);
            DbProvider = cd.DbProvider;
            // Data that is not a DbTable throws an InvalidCastException here.
            table = (DbTable)data;
            LoadData();
        }

        // Called by the row editor when it moves to another row.
        public void GoToRow(int currentPosition)
        {
            // Positions outside the grid's rows are ignored.
            if (currentPosition < 0 || currentPosition >= grid.Rows.Count)
                return;
            syncing = true;
            // Setting CurrentCell raises SelectionChanged, and the raised flag makes that handler
            // skip calling GoToPosition.
            grid.CurrentCell = grid.Rows[currentPosition].Cells[0];
            syncing = false;
        }

        private void LoadData()
        {
            // Passes 1 and 1000 to LoadEditData together with the table's select command.
            DataDocument doc = DbProvider.LoadEditData(table.Schema, table.Name, DbProvider.GetSelectCmd(table.Schema, table.Name, table), 1, 1000);
            data = doc.DataTable;
            data.TableName = table.Name;
            grid.DataSource = data;
            grid.ReadOnly = !DbProvider.SupportDataEdit;
            // The row editor starts at position 0 on the same DataTable the grid shows.
            rowEditor.Init(ims, table, data, DbProvider, 0);
            rowEditor.BindData(data);
            IsDirty = false;
        }

        private void SaveData()
        {
            try
            {
                // EndEdit commits the cell that is still being edited, so its value is in the
                // table before it is saved.
                grid.EndEdit();
                table.SaveTable(data);
                IsDirty = false;
            }
            catch (Exception ex)
            {
                // On failure an error dialog is shown and IsDirty keeps its value.
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
