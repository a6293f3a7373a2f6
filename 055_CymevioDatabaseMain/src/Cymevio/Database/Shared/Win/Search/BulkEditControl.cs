using System;
using System.Windows.Forms;
using Cymevio.Database.Search;

namespace Cymevio.Database.Shared.Win.Search
{
    /// <summary>
    /// Search and edit: the rows the conditions find get the edits (field, edit operation, old
    /// and new value) and the table is saved; the result lists the values changed.
    /// </summary>
    public class BulkEditControl : SearchControl
    {
        private readonly DataGridView editGrid = NewGrid(false);

        public BulkEditControl()
        {
            AddColumn(editGrid, "Field", new string[0]);
            AddColumn(editGrid, "Operator", Enum.GetNames(typeof(EditOperator)));
            editGrid.Columns.Add("Value", "Value");
            editGrid.Columns.Add("NewValue", "New Value");
            editGrid.DataError += delegate(object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            var conditions = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Remove(conditionGrid);
            conditions.Panel1.Controls.Add(conditionGrid);
            conditions.Panel2.Controls.Add(editGrid);
            split.Panel1.Controls.Add(conditions);
        }

        protected override SearchFunction SearchType
        {
            get { return SearchFunction.SearchAndEdit; }
        }

        protected override void SetFields(DataGridView grid)
        {
            base.SetFields(grid);
            base.SetFields(editGrid);
        }

        protected override void LoadDefinition()
        {
            base.LoadDefinition();
            editGrid.Rows.Clear();
            foreach (var edit in Definition.EditConditions)
                editGrid.Rows.Add(edit.FieldName, edit.EditOperator.ToString(), edit.SearchValueAsText, edit.NewValueAsStr);
        }

        /// <summary>
        /// Adds an edit: in the field, the old value is replaced (or removed, trimmed…) by the new.
        /// </summary>
        public void AddEdit(string field, EditOperator op, string oldValue, string newValue)
        {
            editGrid.Rows.Add(field, op.ToString(), oldValue, newValue);
        }

        protected override void UpdateDefinition()
        {
            base.UpdateDefinition();
            Definition.EditConditions.Clear();
            int id = 0;
            foreach (DataGridViewRow row in editGrid.Rows)
            {
                if (row.IsNewRow || Cell(row, "Field").Length == 0)
                    continue;
                var edit = new EditCondition();
                edit.Id = id++;
                edit.FieldName = Cell(row, "Field");
                edit.FieldType = FieldType(edit.FieldName);
                edit.EditOperator = (EditOperator)Enum.Parse(typeof(EditOperator), Cell(row, "Operator").Length > 0 ? Cell(row, "Operator") : "Replace");
                edit.SearchValueAsText = Cell(row, "Value");
                edit.NewValueAsStr = Cell(row, "NewValue");
                Definition.EditConditions.Add(edit);
            }
        }
    }
}
