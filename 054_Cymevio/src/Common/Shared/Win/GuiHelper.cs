/*
 * Offers static UI helpers for a mixed WPF and WinForms application: showing a work control full
 * screen and returning it to its container, wrapping file and folder dialogs so that a cancel
 * yields an empty result, and filling, filtering and reading DataGridViews. The ShowFullScreen
 * overloads choose a path from the docking item and the control's type, then either toggle a
 * single shared WPF window or run a modal borderless WinForms form. The full-screen code shares
 * static state: ShowWinFullScreen writes back to the docking item and child control that
 * ShowFullScreen(IDockContainerItem, bool) stored, so that overload must run first.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Cymevio.Common.Shared.Win
{
    public static class GuiHelper
    {
        /// <summary>
        /// The shared full-screen WPF window; non-null exactly while a WPF control is shown full
        /// screen, which makes ShowWpfFullScreen act as an on/off toggle.
        /// </summary>
        static Window window;
        /// <summary>
        /// The WPF container the control was taken from, remembered so the second ShowWpfFullScreen
        /// call can put the control back.
        /// </summary>
        static DependencyObject _originalParent = null;
        /// <summary>
        /// The docking item and its child control as they were when full screen started, read back
        /// by ShowWinFullScreen after the form closes.
        /// </summary>
        static IDockContainerItem _docItem = null;
        static IBaseWorkControl _baseWorkCtrl = null;

        /// <summary>
        /// Detaches a child from the parent by matching the parent as a Panel, Decorator,
        /// ContentPresenter or ContentControl, in that order. A null parent or any other parent
        /// type leaves everything unchanged. For the single-content kinds, the content is cleared
        /// only when the child is the current content, so another element in that slot is kept.
        /// </summary>
        public static void RemoveWpfChild(DependencyObject parent, UIElement child)
        {
            var panel = parent as System.Windows.Controls.Panel;
            if (panel != null)
            {
                panel.Children.Remove(child);
                return;
            }

            var decorator = parent as Decorator;
            if (decorator != null)
            {
                if (decorator.Child == child)
                {
                    decorator.Child = null;
                }
                return;
            }

            var contentPresenter = parent as ContentPresenter;
            if (contentPresenter != null)
            {
                if (contentPresenter.Content == child)
                {
                    contentPresenter.Content = null;
                }
                return;
            }

            var contentControl = parent as ContentControl;
            if (contentControl != null)
            {
                if (contentControl.Content == child)
                {
                    contentControl.Content = null;
                }
                return;
            }
        }

        /// <summary>
        /// Mirrors RemoveWpfChild with the same type order. A Panel gets the child appended, while
        /// the single-content kinds have their current content replaced; the assignment is skipped
        /// when the child is already there. Any other parent type, or null, is ignored.
        /// </summary>
        public static void AddWpfChild(DependencyObject parent, UIElement child)
        {
            var panel = parent as System.Windows.Controls.Panel;
            if (panel != null)
            {
                panel.Children.Add(child);
                return;
            }

            var decorator = parent as Decorator;
            if (decorator != null)
            {
                if (decorator.Child != child)
                {
                    decorator.Child = child;
                }
                return;
            }

            var contentPresenter = parent as ContentPresenter;
            if (contentPresenter != null)
            {
                if (contentPresenter.Content != child)
                {
                    contentPresenter.Content = child;
                }
                return;
            }

            var contentControl = parent as ContentControl;
            if (contentControl != null)
            {
                if (contentControl.Content != child)
                {
                    contentControl.Content = child;
                }
                return;
            }
        }

        /// <summary>
        /// Chooses the full-screen route. An explicit docItem wins. Otherwise, if the control sits
        /// in a BaseWorkControlWin, that window's docItem is used when it has one, else the
        /// BaseWorkControlWin itself goes full screen. A control with any other parent goes full
        /// screen on its own.
        /// </summary>
        public static void ShowFullScreen(IDockContainerItem docItem, System.Windows.Forms.UserControl control, bool add)
        {
            BaseWorkControlWin win = control.Parent as BaseWorkControlWin;
          

            if (docItem != null)
            {
                ShowFullScreen(docItem, add);
            }
            else if (win != null)
            {
                if (win.docItem != null)
                {
                    ShowFullScreen(win.docItem, add);
                    return;
                }
                ShowFullScreen((System.Windows.Forms.UserControl)control.Parent);
                
            }
            else
            {
                ShowFullScreen(control);
            }
        }

        /// <summary>
        /// Wraps a WinForms control in a WindowsFormsHost that stretches both ways, so it fills the
        /// WPF slot it is placed in.
        /// </summary>
        public static WindowsFormsHost GetWinHost(System.Windows.Forms.Control ctrl)
        {
            return new WindowsFormsHost
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch, 
                Child = ctrl
            }; 
        }

        /// <summary>
        /// Stores the item and its child in the static fields before branching, because the
        /// WinForms path restores them onto the item after its modal form closes. A WPF UserControl
        /// takes the WPF toggle path. Anything else is cast to a WinForms UserControl, which is
        /// null when the child is neither kind.
        /// </summary>
        public static void ShowFullScreen(IDockContainerItem docItem, bool add)
        {
            _docItem = docItem;
            _baseWorkCtrl = docItem.ChildControl;
            System.Windows.Controls.UserControl wpfControl = _baseWorkCtrl as System.Windows.Controls.UserControl;
            if (wpfControl != null)
            {
                ShowWpfFullScreen(wpfControl, true);
                return;
            }

          ShowWinFullScreen((_baseWorkCtrl as System.Windows.Forms.UserControl), true);
        }

        public static void ShowWpfFullScreen(System.Windows.Controls.UserControl userControl, bool add)
        {
            // The first call builds a borderless, non-resizable, topmost window covering the
            // virtual screen, which spans all monitors. It records the control's current parent
            // and detaches the control, because a WPF element can have only one logical parent.
            if (window == null)
            {
                window = new Window();
                _originalParent = userControl.Parent;
                window.WindowStyle = WindowStyle.None;
                window.ResizeMode = ResizeMode.NoResize;
                window.Left = 0;
                window.Top = 0;
                window.Width = SystemParameters.VirtualScreenWidth;
                window.Height = SystemParameters.VirtualScreenHeight;
                window.Topmost = true;
                window.WindowState = WindowState.Maximized;
                // Only works in WPF
                RemoveWpfChild(_originalParent, userControl);

                window.Content = userControl;
                window.Show();
            }
            else
            {
                // Only works in WPF
                RemoveWpfChild(userControl.Parent, userControl);
                AddWpfChild(_originalParent, userControl);
                window.Close();
                window = null;
            }
        }

        /// <summary>
        /// Shows the control in a borderless, maximized, modal form; ShowDialog blocks until Escape
        /// or another close. Adding the control to the form's Controls takes it out of its previous
        /// WinForms parent.
        /// </summary>
        public static void ShowWinFullScreen(System.Windows.Forms.UserControl userControl, bool add)
         {
    
            using (Form fullScreenForm = new Form())
            {
                fullScreenForm.FormBorderStyle = FormBorderStyle.None;
                fullScreenForm.WindowState = FormWindowState.Maximized;
                fullScreenForm.ShowInTaskbar = false;
                fullScreenForm.KeyPreview = true;
               
                userControl.Dock = DockStyle.Fill;
                fullScreenForm.Controls.Add(userControl);

                // KeyPreview lets the form see Escape even while a child control has focus.
                fullScreenForm.KeyDown += new KeyEventHandler((sender, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        // The control is removed before the form is disposed by the using block,
                        // because disposing a form also disposes the controls it still contains.
                        fullScreenForm.Controls.Remove(userControl);

                        // Visual remove from window.
                        fullScreenForm.Close();
                    }
                });

                // Covers closes that do not come from Escape. Removing a control that is no longer
                // in the collection does nothing, so running both handlers is harmless.
                fullScreenForm.FormClosing += new FormClosingEventHandler((d, e) =>
                {
                    fullScreenForm.Controls.Remove(userControl);
                });
                fullScreenForm.Focus();
                fullScreenForm.ShowDialog();
            }
            // After the modal loop ends, the control is reattached to the docking item stored by
            // ShowFullScreen(IDockContainerItem, bool), along with the child control saved there.
            _docItem.Control = userControl;
            _docItem.ChildControl = _baseWorkCtrl;
        }

        /// <summary>
        /// Like ShowWinFullScreen, but it returns the control to its own previous WinForms parent
        /// rather than to a docking item. The control must currently have a parent, since that
        /// parent is used to detach it now and to re-add it when the form closes.
        /// </summary>
        public static void ShowFullScreen(System.Windows.Forms.UserControl userControl)
        {
            System.Windows.Forms.Control parent = userControl.Parent;

            // Remove child from original container and displayed it as fullscreen
            // Display any Control fullscreen.
            parent.Controls.Remove(userControl);

            using (Form fullScreenForm = new Form())
            {
                fullScreenForm.FormBorderStyle = FormBorderStyle.None;
                fullScreenForm.WindowState = FormWindowState.Maximized;
                fullScreenForm.ShowInTaskbar = false;
                fullScreenForm.KeyPreview = true;
                userControl.Dock = DockStyle.Fill;
                fullScreenForm.Controls.Add(userControl);

                fullScreenForm.KeyDown += new KeyEventHandler((sender, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        // Visual remove from window.
                        fullScreenForm.Close();
                    }
                });

                fullScreenForm.FormClosing += new FormClosingEventHandler((d, e) =>
                {
                    // Remove child from fullScreenForm (when close) and put back to original parent. 
                    fullScreenForm.Controls.Remove(userControl);
                    // Re-adding happens in FormClosing, while the form still exists, so the
                    // control is back in its old container before the using block disposes the
                    // form.
                    parent.Controls.Add(userControl);
                });
                fullScreenForm.Focus();
                fullScreenForm.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the chosen path, or String.Empty when the dialog is cancelled. FilterIndex is
        /// 1-based, so 1 preselects the first filter entry. AddExtension appends ext when the user
        /// types a name without one.
        /// </summary>
        public static string SaveFile(Form parent, string ext, string filter)
        {
            string path = String.Empty;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = ext;
                saveFileDialog.Filter = filter;
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;

                if (saveFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    path = saveFileDialog.FileName;
                }
            }
            return path;
        }

        /// <summary>
        /// Same as the overload above, but name pre-fills the file name box.
        /// </summary>
        public static string SaveFile(Form parent, string name, string ext, string filter)
        {
            string path = String.Empty;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = ext;
                saveFileDialog.Filter = filter;
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = name;
                if (saveFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    path = saveFileDialog.FileName;
                }
            }
            return path;
        }

        /// <summary>
        /// Same as SaveFile(Form, string, string), but shown without an owner form.
        /// </summary>
        public static string SaveFile(string ext, string filter)
        {
            string path = String.Empty;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = ext;
                saveFileDialog.Filter = filter;
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    path = saveFileDialog.FileName;
                }
            }
            return path;
        }

        /// <summary>
        /// Returns the selected folder, or an empty string when the dialog is cancelled.
        /// </summary>
        public static string BrowseFolder(Form parent, string lastPath)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    return folderBrowserDialog.SelectedPath;
                }
            }
            
            return "";
        }

        /// <summary>
        /// The shorter OpenFile overloads all end in the five-argument version. They pass an empty
        /// default extension and filter index 0, and a null owner when none is given.
        /// </summary>
        public static string[] OpenFile(Form parent, string filter, bool multiSelect)
        {
            return OpenFile(parent, filter, string.Empty, multiSelect);
        }

        public static string[] OpenFile(string filter, bool multiSelect)
        {
            return OpenFile(null, filter, string.Empty, multiSelect);
        }

        public static string[] OpenFile(Form parent, string filter, string DefaultExt, bool multiSelect)
        {
            return OpenFile(parent, filter, 0, DefaultExt, multiSelect);
           
        }

        /// <param name="filterIndex">The index 1,2,3 etc of the filter
        /// </param>
        public static string[] OpenFile(Form parent, string filter, int filterIndex, string DefaultExt, bool multiSelect)
        {
            // Starts as an empty array so a cancelled dialog returns zero names rather than null.
            string[] filenames = new string[] { };
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = filter;
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Multiselect = multiSelect;
                openFileDialog.FilterIndex = filterIndex;
                openFileDialog.DefaultExt = DefaultExt;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    // FileNames holds every selection when multiSelect is true, and one entry
                    // otherwise.
                    if (openFileDialog.FileName != String.Empty && openFileDialog.FileNames.Length > 0)
                    {
                        filenames = openFileDialog.FileNames;
                    }
                }
            }
            return filenames;
        }

        /// <summary>
        /// Copies the table into one where every column is string-typed and binds that copy to the
        /// grid. Byte-array cells become text through UTF-8 decoding, and all other cells use
        /// ToString, so a DBNull cell shows as an empty string.
        /// </summary>
        public static void PopulateData(DataTable data, DataGridView gridView)
        {
            DataTable data2Cast = new DataTable();
            data2Cast.BeginInit();
            foreach (DataColumn col in data.Columns)
            {
                DataColumn nCol= new DataColumn(col.ColumnName, typeof(string));
                data2Cast.Columns.Add(nCol);
            }

            data2Cast.EndInit();
            data2Cast.BeginLoadData();
            foreach (DataRow row in data.Rows)
            {
                DataRow nRow = data2Cast.NewRow();
                // Cells
                foreach (DataColumn col in data.Columns)
                {
                    object ob = row[col.Ordinal];
                    if (ob is byte[])
                    {
                        string base64 = System.Text.Encoding.UTF8.GetString((byte[])ob);
                        nRow[col.Ordinal] = base64;
                    }
                    else
                    {
                        nRow[col.Ordinal] = ob.ToString();
                    }
                }
                data2Cast.Rows.Add(nRow);
            }
            data2Cast.EndLoadData();
            gridView.DataSource = data2Cast;
        }

        public static void DataGridViewFilter(DataTable data, DataGridView dgv, string text)
        {
            DataGridViewFilter(data, dgv, text, -1);
        }

        /// <summary>
        /// Rebuilds the grid rows from the table, keeping rows that contain text with a
        /// case-insensitive substring match. A colIndex of -1 searches every column; any other
        /// value searches only that column. An empty text matches every row, since IndexOf of an
        /// empty string returns 0. The grid must already have at least as many columns as the
        /// table, because each new row gets one cell per table column.
        /// </summary>
        public static void DataGridViewFilter(DataTable data, DataGridView dgv, string text, int colIndex)
        {
            dgv.Rows.Clear();

            // Despite its name, rowscount holds the table's column count and sets both the search
            // range and the cells per row.
            int rowscount = data.Columns.Count;
            foreach (DataRow row in data.Rows)
            {
                if (colIndex == -1)
                {
                    bool found = false;
                    for (int i = 0; i < rowscount; i++)
                    {
                        if (row[i].ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found) continue;
                }
                else if (row[colIndex].ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) == -1)
                {
                    continue;
                }
                
                var newRow = new DataGridViewRow();
                var cells = new DataGridViewCell[rowscount];
                for (int i = 0; i < rowscount; i++)
                {
                    var textCell = new DataGridViewTextBoxCell();
                    textCell.Value = row[i].ToString();
                    cells[i] = textCell;
                }
                newRow.Cells.AddRange(cells);

                dgv.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Groups the numeric values of the selected cells by column name. Cells that are null or
        /// fail double.TryParse are skipped, so a column whose selected cells are all text gets no
        /// key.
        /// </summary>
        public static Dictionary<string, List<double>> GetSelectedData(DataGridView dataGridView)
        {
            // Retrieves the selected data as one continuous selection
            Dictionary<string, List<double>> data = new Dictionary<string, List<double>>();

            foreach (DataGridViewCell o in dataGridView.SelectedCells)
            {
                // Skip non parsable or empty strings

                double tmp;
                if (o.Value != null && double.TryParse(o.Value.ToString(), out tmp))
                {
                    var header = dataGridView.Columns[o.ColumnIndex].Name;
                    // Retrieve column items
                    List<double> column;

                    if (!data.TryGetValue(header, out column))
                    {
                        // Add new column
                        column = new List<double>( dataGridView.SelectedCells.Count );
                        data.Add(header, column);
                    }
                    column.Add(tmp);
                }

            }

            // Each column's list is rebuilt in reverse order of how SelectedCells enumerated it.
            // For example, values collected as 3, 2, 1 come out as 1, 2, 3. Keys and counts stay
            // the same.
            Dictionary<string, List<double>> dataRiuned = new Dictionary<string, List<double>>();

            foreach (var key in data.Keys)
            {
                var column = data[key];
                var m = column.Count;
                var colRiuned = new List<double>(m);
                for (int i = m - 1; i >= 0; i--)
                {
                    colRiuned.Add(column[i]);
                }
                dataRiuned.Add(key, colRiuned);
            }
            return dataRiuned;
        }
    }
}
