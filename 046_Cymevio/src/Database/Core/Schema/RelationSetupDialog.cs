/*
 * Declares the callback through which the diagram designer asks its host to delete tables, and a
 * dialog that builds a foreign key. On load the dialog lists the current database's tables in both
 * table boxes. Picking a table fills its column box, picking a parent column looks for a matching
 * child column, and each table change proposes a name until the user types one. OK checks the
 * input, asks the table manager to create the relation, and only when that succeeds stores it in
 * relData and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Core.Table;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Core.Schema
{
    /// <summary>
    /// What the diagram designer asks its host: deleting tables goes through the host (which
    /// confirms and drops them).
    /// </summary>
    public interface IDesignerEventsCallback
    {
        /// <summary>
        /// True when the tables were dropped.
        /// </summary>
        bool DeleteItems(List<DbTable> items);
    }

    /// <summary>
    /// Creates a foreign key: the child table and column refer to the parent table and column.
    /// On OK the relation is created in the database (through the table manager) and handed back
    /// in relData.
    /// </summary>
    public class RelationSetupDialog : Form
    {
        private readonly DatabaseProvider provider;
        private readonly IMessageService ims;
        private readonly TableManager tableManager;
        private readonly TextBox tbName = new TextBox();
        private readonly ComboBox cbChildTable = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbChildColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbParentTable = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbParentColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button btnOK = new Button { Text = "OK" };
        private readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        /// <summary>
        /// The tables of the last load, in name order; TableOf looks up combo selections here by
        /// name, so the list must match the combo items.
        /// </summary>
        private List<DbTable> tables = new List<DbTable>();
        /// <summary>
        /// Set once the user types a name, after which ProposeName no longer overwrites it.
        /// </summary>
        private bool nameEdited;

        /// <summary>
        /// The relation created (after OK).
        /// </summary>
        public RelationData relData { get; private set; }

        public RelationSetupDialog(DatabaseProvider provider, IMessageService ims, TableManager tableManager)
        {
            this.provider = provider;
            this.ims = ims;
            this.tableManager = tableManager;
            Text = "New Relation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(430, 230);
            // Each AddRow puts a label and its editor on one row and moves y down 30, so after
            // five rows y is 165 and the buttons sit at 175.
            int y = 15;
            AddRow("Name:", tbName, ref y);
            AddRow("Child table:", cbChildTable, ref y);
            AddRow("Child column:", cbChildColumn, ref y);
            AddRow("Parent table:", cbParentTable, ref y);
            AddRow("Parent column:", cbParentColumn, ref y);
            btnOK.SetBounds(250, y + 10, 80, 25);
            btnCancel.SetBounds(335, y + 10, 80, 25);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += BtnOK_Click;
            // A table change reloads that side's columns, then proposes a new name; refilling the
            // child columns also calls MatchChildColumn.
            cbChildTable.SelectedIndexChanged += (s, e) => { FillColumns(cbChildTable, cbChildColumn); ProposeName(); };
            cbParentTable.SelectedIndexChanged += (s, e) => { FillColumns(cbParentTable, cbParentColumn); ProposeName(); };
            // Each parent column choice re-picks the child column; with no match the child
            // selection stays as it was.
            cbParentColumn.SelectedIndexChanged += (s, e) => MatchChildColumn();
            // A change is taken as typed by the user only while the box has focus; text set in
            // code while the box lacks focus leaves the flag false.
            tbName.TextChanged += (s, e) => nameEdited = tbName.Focused;
            // Tables are read when the dialog loads, not when it is constructed.
            Load += (s, e) => FillTables();
        }

        private void AddRow(string label, Control editor, ref int y)
        {
            Controls.Add(new Label { Text = label, Left = 12, Top = y + 3, Width = 110 });
            editor.SetBounds(125, y, 290, 21);
            Controls.Add(editor);
            y += 30;
        }

        private void FillTables()
        {
            try
            {
                // Only DbTable objects of the current database are kept, sorted by name so both
                // boxes list them in the same order.
                tables = provider.GetDbObjects(DbObjectType.Table, provider.CurrentDatabase, false).OfType<DbTable>().OrderBy(t => t.Name).ToList();
            }
            catch (Exception ex)
            {
                // A failed read is reported when a message service was given, and both lists stay
                // empty instead of the exception escaping.
                ims?.ShowErrorDialog(ex);
                tables = new List<DbTable>();
            }
            foreach (var combo in new[] { cbChildTable, cbParentTable })
            {
                combo.Items.Clear();
                combo.Items.AddRange(tables.Select(t => (object)t.Name).ToArray());
            }
            if (tables.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which fills columns and
                // proposes a name. The parent takes the second table when there is one: with
                // tables A and B the proposal is FK_A_B; with only A it is FK_A_A.
                cbChildTable.SelectedIndex = 0;
                cbParentTable.SelectedIndex = tables.Count > 1 ? 1 : 0;
            }
        }

        private DbTable TableOf(ComboBox combo)
        {
            // Returns null when nothing is selected or the selected name is no longer among the
            // loaded tables.
            return combo.SelectedIndex >= 0 ? tables.FirstOrDefault(t => t.Name == combo.SelectedItem.ToString()) : null;
        }

        private void FillColumns(ComboBox tableCombo, ComboBox columnCombo)
        {
            // Cleared first, so a missing table, a load error or a table without columns leaves no
            // columns of the previously chosen table.
            columnCombo.Items.Clear();
            var table = TableOf(tableCombo);
            if (table == null)
                return;
            try
            {
                // A column load error is shown and the column box stays empty.
                table.LoadColumns(false);
            }
            catch (Exception ex)
            {
                ims?.ShowErrorDialog(ex);
                return;
            }
            var columns = table.Columns.OfType<DbColumn>().ToList();
            columnCombo.Items.AddRange(columns.Select(c => (object)c.Name).ToArray());
            if (columns.Count == 0)
                return;
            // The parent side starts on its key, the child side on its first column.
            var key = columns.FindIndex(c => c.IsPrimaryKey);
            // With parent columns Name and Id where Id is the key, index 1 is chosen; with no key,
            // index 0. Selecting a parent column raises its event, which runs MatchChildColumn.
            columnCombo.SelectedIndex = columnCombo == cbParentColumn && key >= 0 ? key : 0;
            // A refilled child list would otherwise stay on its first column; matching against the
            // current parent column selects the corresponding one.
            if (columnCombo == cbChildColumn)
                MatchChildColumn();
        }

        /// <summary>
        /// Picks the child column named like the parent column, or like parenttable_column.
        /// </summary>
        private void MatchChildColumn()
        {
            // There is nothing to match against until both a parent table and a parent column are
            // chosen.
            if (cbParentColumn.SelectedItem == null || cbParentTable.SelectedItem == null)
                return;
            var parentColumn = cbParentColumn.SelectedItem.ToString();
            // For parent table Customer and column Id the candidates are Id, Customer_Id and
            // CustomerId, compared without regard to case. Candidates are tried in this order, so
            // a child column Id is chosen over CustomerId.
            var candidates = new[] { parentColumn, cbParentTable.SelectedItem + "_" + parentColumn, cbParentTable.SelectedItem + parentColumn };
            foreach (var candidate in candidates)
            {
                for (int i = 0; i < cbChildColumn.Items.Count; i++)
                {
                    if (string.Equals(cbChildColumn.Items[i].ToString(), candidate, StringComparison.OrdinalIgnoreCase))
                    {
                        cbChildColumn.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        private void ProposeName()
        {
            // Stops once the user has typed a name; child Orders and parent Customer give
            // FK_Orders_Customer.
            if (nameEdited || cbChildTable.SelectedItem == null || cbParentTable.SelectedItem == null)
                return;
            tbName.Text = "FK_" + cbChildTable.SelectedItem + "_" + cbParentTable.SelectedItem;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // A chosen column implies its table was chosen, since a column list is filled only
            // from a selected table.
            if (tbName.Text.Trim().Length == 0 || cbChildColumn.SelectedItem == null || cbParentColumn.SelectedItem == null)
            {
                MessageBox.Show(this, "Name, tables and columns must be given.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both columns are passed by name only.
            var relation = new RelationData
            {
                Name = tbName.Text.Trim(),
                ChildTable = cbChildTable.SelectedItem.ToString(),
                ChildColumn = new ColumnData { Name = cbChildColumn.SelectedItem.ToString() },
                ParentTable = cbParentTable.SelectedItem.ToString(),
                ParentColumn = new ColumnData { Name = cbParentColumn.SelectedItem.ToString() },
                DbProvider = provider
            };
            // When creation fails the dialog stays open with its entries, so the user can change
            // them and try again.
            if (!tableManager.CreateRelation(provider, relation))
                return;
            // Set only after a successful create, so relData stays null after Cancel or a failure.
            relData = relation;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
