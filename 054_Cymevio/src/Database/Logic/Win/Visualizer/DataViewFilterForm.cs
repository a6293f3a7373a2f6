/*
 * Builds a fixed-size modal form from the current settings and the table's columns. Only on OK
 * does it copy the trimmed expressions and the checked column names back into the same
 * FilterSettings object, then ask the view to apply them. Cancel leaves the settings untouched. A
 * null view still gets its settings updated, but nothing is applied.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win.Visualizer
{
    /// <summary>
    /// Edits the filter settings of a data view: the row filter and sort expressions (DataView
    /// syntax, e.g. "Price > 10" and "Name DESC") and the columns to show. OK writes them into the
    /// settings and applies them to the view.
    /// </summary>
    public static class DataViewFilterForm
    {
        public static void Show(IWin32Window owner, IMainService mainService, IMessageService ims, IDataView dataView, DataTable dataTable, FilterSettings filterSettings, IFileSystem fileSystem)
        {
            using (var form = new Form { Text = "Filter", ClientSize = new Size(420, 380), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var tbFilter = new TextBox { Left = 90, Top = 10, Width = 320, Text = filterSettings.Expressions.RowFilterExpression };
                var tbSort = new TextBox { Left = 90, Top = 38, Width = 320, Text = filterSettings.Expressions.SortExpression };
                var clbColumns = new CheckedListBox { Left = 10, Top = 90, Width = 400, Height = 240, CheckOnClick = true };
                // An empty FilteredColumns list means no column choice has been made yet, so every
                // column starts checked; otherwise only the listed names are checked.
                foreach (DataColumn col in dataTable.Columns)
                    clbColumns.Items.Add(col.ColumnName, filterSettings.FilteredColumns.Count == 0 || filterSettings.FilteredColumns.Contains(col.ColumnName));
                var btnOK = new Button { Text = "OK", Left = 254, Top = 345, Width = 75, DialogResult = DialogResult.OK };
                var btnCancel = new Button { Text = "Cancel", Left = 335, Top = 345, Width = 75, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[]
                {
                    new Label { Text = "Row filter:", Left = 10, Top = 13, Width = 80 }, tbFilter,
                    new Label { Text = "Sort:", Left = 10, Top = 41, Width = 80 }, tbSort,
                    new Label { Text = "Columns:", Left = 10, Top = 70, Width = 80 }, clbColumns, btnOK, btnCancel
                });
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return;

                // Stored as typed, minus surrounding spaces; the expressions are not parsed here.
                filterSettings.Expressions.RowFilterExpression = tbFilter.Text.Trim();
                filterSettings.Expressions.SortExpression = tbSort.Text.Trim();
                // Unchecking every column stores an empty list, which the next opening shows as
                // all columns checked. Items were added as column-name strings, so the cast holds.
                filterSettings.FilteredColumns = clbColumns.CheckedItems.Cast<string>().ToList();
                if (dataView != null)
                    dataView.FilterDataView(filterSettings);
            }
        }
    }
}
