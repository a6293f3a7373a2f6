/*
 * Hosts a WPF script editor inside a work control. It loads a file stream into the editor, saves
 * the editor text through an injected file system, and keeps the control's dirty flag matched to
 * the editor's view model. The TextEditor setter must run before Content, OpenFile, SaveFile or
 * IsDirtySet, because each reaches through _textEditor, and the setter attaches the dirty-change
 * handler. Even in this WPF variant, the log helpers write coloured rows into a Windows Forms
 * DataGridViewX grid, and the copy helpers send selected cells to the clipboard, reporting
 * failures through ims.ShowErrorDialog.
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
using Cymevio.Base.Controls.Wpf;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Shared.Wpf.Editor;

namespace Cymevio.Scripting.Engine.Editor
{
    public class BaseScriptWorkControlWpf : BaseWorkControlWpf
    {
        /// <summary>
        /// Set the file system for accessing
        /// </summary>
        public IFileSystem _fileSys;
        
        public OutputViewerWpf _outputViewer;

        private ScriptEditorWpf _textEditor;

        /// <summary>
        /// Defaults give a ".sql" extension and a file-dialog filter made of description/pattern
        /// pairs: "SQL File " for *.sql, then "All Files(*.*)" for *.*.
        /// </summary>
        public string FileExtension = ".sql";
        public string FileFilter = "SQL File |*.sql|All Files(*.*)|*.*";

        /// <summary>
        /// constructor, set the module as script
        /// </summary>
        public BaseScriptWorkControlWpf()
        {
            this.ModuleName = "Scripts";
            if (_textEditor != null)
                _textEditor.TextEditorViewModel.PropertyChanged += TextEditorViewModel_PropertyChanged;
        }

        /// <summary>
        /// Passes straight through to the editor's TextContent, so it throws NullReferenceException
        /// until TextEditor is set.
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

        
        public ScriptEditorWpf TextEditor
        {
            get
            {
                return _textEditor;
            }
            set
            {
                _textEditor = value;
                // Subscribing here is what lets the control follow the editor's dirty state; an
                // editor placed in the field any other way would not report changes.
                _textEditor.TextEditorViewModel.PropertyChanged += TextEditorViewModel_PropertyChanged;
            }
        }

        private void _textEditor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Pushes the control's dirty state into the editor's view model, writing only when the
        /// values differ so an equal state is left untouched.
        /// </summary>
        public override void IsDirtySet(bool IsDirty)
        {
            if (_textEditor.TextEditorViewModel.IsDirty != IsDirty)
            {
                _textEditor.TextEditorViewModel.IsDirty = IsDirty;
            }
        }

        void TextEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to "IsDirty" changes and reads the flag back from the view model, so the
            // control ends up with the view model's current value.
            if (e.PropertyName == "IsDirty")
                IsDirty = _textEditor.TextEditorViewModel.IsDirty;
        }

        public override void OpenFile(string filePath, Stream fileStream)
        {
            // The path is stored before reading, so CurrentFile changes even if decoding then
            // fails.
            _textEditor.CurrentFile = filePath;
            
            // Read the entire file
            fileStream.Position = 0;
            // The stream was rewound to 0 so already-consumed data is decoded from its start,
            // which needs a seekable stream. The text is decoded as UTF-8, and disposing the
            // reader closes fileStream as well.
            using (System.IO.StreamReader srText = new System.IO.StreamReader(fileStream, System.Text.Encoding.UTF8))
            {
                string text = srText.ReadToEnd();
                // The text is appended, so any text already in the editor comes before the loaded
                // text.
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
            // Strips asterisks from both ends, turning "*.sql" into ".sql". This runs outside the
            // try, so a null ext throws to the caller rather than reaching the dialog.
            ext = ext.Trim('*');
            try
            {
                string filename = name.Replace('*', ' ');
                filename = filename.TrimEnd(' ');
                filename = filename.TrimStart(' ');
                // Example: name "*Query1 " becomes " Query1 ", is trimmed to "Query1", and then
                // becomes "Query1.sql". "Report.SQL" is left as is, since this check ignores case.
                filename = filename.EndsWith(ext,StringComparison.OrdinalIgnoreCase) ? filename : filename + ext;               
                // An empty path is replaced by the cleaned name. A null path stays null and fails
                // at EndsWith below, where the catch reports it.
                if (filePath == "")
                {
                    filePath = filename;
                }  
                using (MemoryStream ms = new MemoryStream())
                {
                    StreamWriter sw = new System.IO.StreamWriter(ms);
                    sw.Write(_textEditor.TextContent);
                    // Flushing moves the writer's buffered text into ms before the rewind; without
                    // it Save could read an empty stream.
                    sw.Flush();
                    ms.Position = 0;
                    
                    // This comparison is case-sensitive, unlike the name check, so a path "Q.SQL"
                    // with ext ".sql" becomes "Q.SQL.sql".
                    if (!filePath.EndsWith(ext))
                    {
                        filePath += ext;
                    }
                    // State changes follow only a successful Save. If Save throws, the dirty flag,
                    // title and current file keep their old values and false is returned.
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
        /// Debug rows are green, Error red, Warn orange, and other types black. The five cells fill
        /// grid columns by position: type, blank, message, blank, line/column.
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
        /// The row's Tag keeps the result's tab, so a click on the row can lead back to it;
        /// logView_CellClick checks for this TabItem tag.
        /// </summary>
        public void AddQueryLog_Old(DataGridViewX logView, BaseQueryInfo result, TabItem tabItem)
        {
            Color foreColor = Color.Black;
            DataGridViewRow currRow = new DataGridViewRow();
            currRow.Tag = tabItem;

            // PENDING is black, ERROR red, OK green and WARNING orange; any other status stays
            // black.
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
            // Description and message are repeated as tooltips, so truncated column text can still
            // be read in full.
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
        /// Copies all selected cells in the grid's clipboard format, and does nothing when no cell
        /// is selected.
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
                    // Copies only the first entry of SelectedCells, as plain text. A null Value
                    // throws NullReferenceException, which the catch shows as an error.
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
            // Only ExternalException is caught, which is what the clipboard raises when it cannot
            // be opened; other exceptions reach the caller, unlike in copyAllLogView_Click.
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
            // A header-row click gives RowIndex -1, which has no entry in Rows.
            if (e.RowIndex == -1)
                return;

            DataGridViewRow row = logView.Rows[e.RowIndex];
            if (row.Tag is TabItem)
            {
                TabItem item = (TabItem)row.Tag;
            }
        }


    }
}
