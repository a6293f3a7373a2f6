/*
 * Hosts a script text editor inside a work control. It loads a file stream into the editor, saves
 * the editor text through an injected file system, and keeps the control's dirty flag in step with
 * the editor's view model. The TextEditor setter must run before Content, OpenFile, SaveFile or
 * IsDirtySet, because each of them reaches through _textEditor. That setter is also where the
 * dirty-change handler is attached. Helper methods build coloured rows in a DataGridViewX log grid
 * for log messages and query results, and copy selected grid cells to the clipboard, reporting
 * clipboard failures through ims.ShowErrorDialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Log;
using Cymevio.Database.Logic.Win.Controls;
using DevComponents.DotNetBar;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;
using ICSharpCode.AvalonEdit;

namespace Cymevio.Scripting.Engine.Editor
{
#pragma warning disable CS0618 // Type or member is obsolete
    public class BaseScriptWorkControl : BaseWorkControlWin
    {
        /// <summary>
        /// Set the file system for accessing
        /// </summary>
        public IFileSystem _fileSys;
        public OutputViewer _outputViewer;

        private ScriptEditor _textEditor;

        /// <summary>
        /// The defaults pair a ".sql" extension with a file-dialog filter of description/pattern
        /// pairs: "SQL File " for *.sql, then "All Files(*.*)" for *.*.
        /// </summary>
        public string FileExtension = ".sql";
        public string FileFilter = "SQL File |*.sql|All Files(*.*)|*.*";

        /// <summary>
        /// constructor, set the module as script
        /// </summary>
        public BaseScriptWorkControl()
        {
            this.ModuleName = "Scripts";
        }

        /// <summary>
        /// Reads and writes the editor's TextContent directly, so it throws NullReferenceException
        /// until TextEditor has been assigned.
        /// </summary>
        public string Content {
            get
            {
                return _textEditor.TextContent;
            }
            set {
                _textEditor.TextContent = value;
            }
        }

        public ScriptEditor TextEditor
        {
            get
            {
                return _textEditor;
            }
            set
            {
                _textEditor = value;
                // This subscription is what makes the control's IsDirty follow the editor; an
                // editor that never passes through this setter would report no changes.
                _textEditor.TextEditor.TextEditorViewModel.PropertyChanged += TextEditorViewModel_PropertyChanged;
            }
        }

        private void _textEditor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Pushes the control's dirty state down into the editor's view model, writing only when
        /// the two differ so a matching state is left untouched.
        /// </summary>
        public override void IsDirtySet(bool IsDirty)
        {
            if (_textEditor.TextEditor.TextEditorViewModel.IsDirty != IsDirty)
            {
                _textEditor.TextEditor.TextEditorViewModel.IsDirty = IsDirty;
            }
        }

        void TextEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only "IsDirty" changes are mirrored, and the value is read back from the view model,
            // so the control ends up holding the view model's current flag.
            if (e.PropertyName == "IsDirty")
                IsDirty = _textEditor.TextEditor.TextEditorViewModel.IsDirty;
        }

        public override void OpenFile(string filePath, Stream fileStream)
        {
            // The path is recorded before reading, so CurrentFile is set even if decoding the
            // stream then fails.
            _textEditor.CurrentFile = filePath;
            
            // Read the entire file
            fileStream.Position = 0;
            // The stream was rewound to 0 so a stream already read or written is decoded from its
            // start, which requires a seekable stream. The text is decoded as UTF-8, and disposing
            // the reader also closes fileStream.
            using (System.IO.StreamReader srText = new System.IO.StreamReader(fileStream, System.Text.Encoding.UTF8))
            {
                string text = srText.ReadToEnd();
                // The text is appended rather than replacing, so any text already in the editor
                // stays ahead of the file contents.
                _textEditor.AppendText(text);
            }
         }

        /// <summary>
        /// Save the text editor content to file
        /// </summary>
        /// <param name="savelocal">If save local</param>
        /// <param name="filePath">File path where to save</param>
        /// <param name="name">Name before saving. * is replaced with blank</param>
        /// <param name="filter">if save as, the join the doc filter</param>
        /// <param name="ext">extention name of the file, implict if not included in the name</param>
        /// <returns></returns>
        public bool SaveFile(bool savelocal, string filePath, string name, string filter, string ext)
        {
            // Asterisks are stripped from both ends, so a filter-style "*.sql" becomes ".sql".
            // This runs before the try, so a null ext throws to the caller instead of reaching the
            // error dialog.
            ext = ext.Trim('*');
            try
            {
                string filename = name.Replace('*', ' ');
                filename = filename.TrimEnd(' ');
                filename = filename.TrimStart(' ');
                // Example: name "*Query1 " becomes " Query1 ", is trimmed to "Query1", and becomes
                // "Query1.sql". "Report.SQL" is kept as is, because this check ignores case.
                filename = filename.EndsWith(ext,StringComparison.OrdinalIgnoreCase) ? filename : filename + ext;               
                // An empty path falls back to the cleaned name. A null path is not replaced, so it
                // fails at the EndsWith call below and is reported by the catch.
                if (filePath == "")
                {
                    filePath = filename;
                }  
                using (MemoryStream ms = new MemoryStream())
                {
                    StreamWriter sw = new System.IO.StreamWriter(ms);
                    sw.Write(_textEditor.TextContent);
                    // The writer buffers its output, so it must be flushed before ms is rewound,
                    // or Save would read an empty or partial stream.
                    sw.Flush();
                    ms.Position = 0;
                    
                    // Unlike the name check above, this comparison is case-sensitive, so a path
                    // "Q.SQL" with ext ".sql" becomes "Q.SQL.sql".
                    if (!filePath.EndsWith(ext))
                    {
                        filePath += ext;
                    }
                    // The dirty flag, title and current file are updated only after Save returns.
                    // If Save throws, they keep their old values and the method returns false.
                    string txtFilePath = _fileSys.Save(DbConnection, false, this.ModuleName, filePath, filter, ext, ms);
                    IsDirty = false;
                    Title = txtFilePath;
                    _textEditor.ContentChanged = false;
                    _textEditor.CurrentFile = txtFilePath;
                }
                return true;
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
                return false;
            }
        }

        public void LogOutputOld(DataGridViewX logView, NLogType type, string msg)
        {
        }

        /// <summary>
        /// Colours the whole row by type: Debug is green, Error red, Warn orange, and any other
        /// type black. The five cells fill the grid's columns by position: type, blank, message,
        /// blank, line/column.
        /// </summary>
        public void LogOutputOld(DataGridViewX logView, NLogType type, string msg, string lineColumn)
        {
            Color foreColor = Color.Black;
            switch (type)
            {
                case NLogType.Debug:
                    foreColor = Color.Green;
                    break;
                case NLogType.Error:
                    foreColor = Color.Red;
                    break;
                case NLogType.Warn:
                    foreColor = Color.Orange;
                    break;
            }

            DataGridViewRow row = new DataGridViewRow();
            row.ReadOnly = true;

            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = type;
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell();
            cell.Value = string.Empty;
            row.Cells.Add(cell);
            row.DefaultCellStyle.ForeColor = foreColor;

            cell = new DataGridViewTextBoxCell();
            cell.Value = msg;
            row.Cells.Add(cell);
            row.DefaultCellStyle.ForeColor = foreColor;

            cell = new DataGridViewTextBoxCell();
            cell.Value = string.Empty;
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell();
            cell.Value = lineColumn;
            row.Cells.Add(cell);

            logView.Rows.Add(row);
        }

        /// <summary>
        /// The row's Tag holds the result's tab, so a click handler can get back to that tab from
        /// the row; logView_CellClick tests for exactly this TabItem tag.
        /// </summary>
        public void AddQueryLog_Old(DataGridViewX logView, BaseQueryInfo result, TabItem tabItem)
        {
            Color foreColor = Color.Black;
            DataGridViewRow currRow = new DataGridViewRow();
            currRow.Tag = tabItem;

            // PENDING is black, ERROR red, OK green and WARNING orange; any other status keeps the
            // black default.
            switch (result.QueryStatus)
            {
                case QueryStatus.PENDING:
                    foreColor = Color.Black;
                    break;
                case QueryStatus.ERROR:
                    foreColor = Color.Red;
                    break;
                case QueryStatus.OK:
                    foreColor = Color.Green;
                    break;
                case QueryStatus.WARNING:
                    foreColor = Color.Orange;
                    break;
            }

            var txtCell = new DataGridViewTextBoxCell();
            currRow.Cells.Add(txtCell);
            txtCell.Value = result.QueryStatus.FirstName();

            txtCell = new DataGridViewTextBoxCell();
            currRow.Cells.Add(txtCell);
            // Description and message also go into tooltips, so text cut off in a narrow column
            // can still be read in full.
            txtCell.Value = result.Description;
            txtCell.ToolTipText = result.Description;
            
            txtCell = new DataGridViewTextBoxCell();
            currRow.Cells.Add(txtCell);
            txtCell.Value = result.Message;
            txtCell.ToolTipText = result.Message;

            txtCell = new DataGridViewTextBoxCell();
            txtCell.Value = result.ExecutingTimeAsStr;
            currRow.Cells.Add(txtCell);

            txtCell = new DataGridViewTextBoxCell();
            txtCell.Value = result.LineColumn;
            currRow.Cells.Add(txtCell);

            currRow.DefaultCellStyle.ForeColor = foreColor;
            logView.Rows.Add(currRow);
        }

        /// <summary>
        /// Copies every selected cell in the grid's own clipboard format; nothing happens when no
        /// cell is selected.
        /// </summary>
        public virtual void copyAllLogView_Click(DataGridViewX logView, object sender, EventArgs e)
        {
            if (logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(logView.GetClipboardContent());
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        public void copyLogView_Click(DataGridViewX logView, object sender, EventArgs e)
        {
            if (logView.SelectedCells.Count > 0)
            {
                try
                {
                    // Copies only the first entry of SelectedCells, as plain text. A cell whose
                    // Value is null throws NullReferenceException here, which the catch reports as
                    // an error.
                    Clipboard.SetText(logView.SelectedCells[0].Value.ToString());
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        /// <summary>
        /// copy the selected cells data(if one cell )
        /// </summary>
        /// <param name="logView"></param>
        public void CopyData(DataGridViewX logView)
        {
            // Unlike copyAllLogView_Click, only ExternalException is caught, which is what the
            // clipboard raises when it cannot be opened; any other exception reaches the caller.
            if (logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(logView.GetClipboardContent());
                }
                catch (ExternalException ee)
                {
                    ims.ShowErrorDialog(ee);
                }
            }
        }

        public void logView_CellClick(DataGridViewX logView, object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header row gives RowIndex -1, which has no entry in Rows.
            if (e.RowIndex == -1)
                return;

            DataGridViewRow row = logView.Rows[e.RowIndex];
            if (row.Tag is TabItem)
            {
                TabItem item = (TabItem)row.Tag;
            }
        }


    }
#pragma warning restore CS0618 // Type or member is obsolete
}
