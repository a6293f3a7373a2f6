/*
 * Wraps the WinForms save, open and folder dialogs with fixed settings, giving the chosen path or
 * paths only when the user confirms. The grid helpers bind a DataTable to a DataGridView, filter
 * the rows through a DataView row filter, or copy rows and visible columns back out into a new
 * table.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Cymevio.Common.Gui
{
    /// <summary>
    /// File dialogs and grid helpers of the WinForms screens. A parent may be a form, a control,
    /// a WPF window or null; a cancelled dialog gives an empty string or an empty array.
    /// </summary>
    public static class GuiUtil
    {
        private static IWin32Window Owner(object parent)
        {
            // A parent that does not implement IWin32Window, null included, gives no owner, and
            // the dialog is shown without one.
            return parent as IWin32Window;
        }

        public static string SaveFile(object parent, string ext, string filter)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.AddExtension = true;
                dlg.DefaultExt = ext;
                dlg.Filter = filter;
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                // Any result but OK gives an empty string; with AddExtension on, a name typed
                // without extension gets DefaultExt added.
                return dlg.ShowDialog(Owner(parent)) == DialogResult.OK ? dlg.FileName : string.Empty;
            }
        }

        public static string SaveFile(string ext, string filter)
        {
            return SaveFile(null, ext, filter);
        }

        public static string[] OpenFile(object parent, string filter, string defaultExt, bool multiSelect)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = filter;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.Multiselect = multiSelect;
                dlg.DefaultExt = defaultExt;
                dlg.RestoreDirectory = true;
                // CheckFileExists makes the dialog refuse names of missing files; with Multiselect
                // off FileNames holds one path.
                return dlg.ShowDialog(Owner(parent)) == DialogResult.OK ? dlg.FileNames : new string[0];
            }
        }

        public static string[] OpenFile(object parent, string filter, bool multiSelect)
        {
            return OpenFile(parent, filter, string.Empty, multiSelect);
        }

        public static string[] OpenFile(string filter, bool multiSelect)
        {
            return OpenFile(null, filter, string.Empty, multiSelect);
        }

        public static string BrowseFolder(object parent, string lastPath)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                // A null lastPath becomes empty, so the dialog starts at its default folder.
                dlg.SelectedPath = lastPath ?? string.Empty;
                return dlg.ShowDialog(Owner(parent)) == DialogResult.OK ? dlg.SelectedPath : string.Empty;
            }
        }

        public static string BrowseFolder(object parent)
        {
            return BrowseFolder(parent, string.Empty);
        }

        public static void PopulateData(DataTable table, DataGridView grid)
        {
            grid.DataSource = table;
        }

        /// <summary>
        /// Shows the rows of the table in which some column contains the text (ignoring case);
        /// an empty text shows all rows.
        /// </summary>
        public static void DataGridViewFilter(DataTable table, DataGridView grid, string text)
        {
            // A null table leaves the grid bound to whatever it showed before.
            if (table == null)
                return;
            var view = new DataView(table);
            if (!string.IsNullOrEmpty(text))
            {
                // Escapes the text for the filter expression: quotes are doubled and '[', '*' and
                // '%' are put in brackets so LIKE takes them literally, e.g. "50%" becomes
                // "50[%]". '[' is replaced first, since the brackets added for '*' and '%' would
                // otherwise be escaped again.
                string value = text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                var filter = new StringBuilder();
                foreach (DataColumn col in table.Columns)
                {
                    if (filter.Length > 0)
                        filter.Append(" OR ");
                    // Each column is converted to string so number and date columns match too. For
                    // columns A and B and text "x" this gives "CONVERT([A], System.String) LIKE
                    // '%x%' OR CONVERT([B], System.String) LIKE '%x%'".
                    filter.Append("CONVERT([").Append(col.ColumnName.Replace("]", "\\]")).Append("], System.String) LIKE '%").Append(value).Append("%'");
                }
                view.RowFilter = filter.ToString();
            }
            // Each call binds a new view, so a new filter replaces the old one rather than
            // narrowing it.
            grid.DataSource = view;
        }

        /// <summary>
        /// The selected rows of the grid (all rows when none is selected) with the visible
        /// columns, as a table.
        /// </summary>
        public static DataTable GetSelectedData(DataGridView grid)
        {
            var result = new DataTable("SelectedData");
            foreach (DataGridViewColumn col in grid.Columns)
            {
                if (col.Visible)
                    result.Columns.Add(col.Name, col.ValueType ?? typeof(string));
            }
            foreach (DataGridViewRow row in grid.Rows)
            {
                // SelectedRows counts only fully selected rows, so selecting single cells still
                // copies all rows; the new-row placeholder is always skipped.
                if (row.IsNewRow || (grid.SelectedRows.Count > 0 && !row.Selected))
                    continue;
                var dr = result.NewRow();
                foreach (DataColumn col in result.Columns)
                    dr[col.ColumnName] = row.Cells[col.ColumnName].Value ?? DBNull.Value;
                result.Rows.Add(dr);
            }
            return result;
        }
    }
}
