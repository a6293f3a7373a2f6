/*
 * Base work control for SQL script editing, built around one ScriptEditor. It copies the editor
 * view model's IsDirty flag into the control's IsDirty, and IsDirtySet copies it back down.
 * OpenFile appends a UTF-8 stream to the editor, and SaveFile writes the editor text to a memory
 * stream and hands it to _fileSys. The rest adds coloured rows to a query-log DataGridViewX and
 * copies selected log cells to the clipboard. TextEditor must be assigned before Content,
 * OpenFile, SaveFile or IsDirtySet is used, because they all dereference _textEditor.
 */
using System;
using System.Windows.Forms;

using Cymevio.Framework.Services;

using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Objects;

using Cymevio.Database.Shared.Win.Editor;
using de = DevComponents.DotNetBar;
using Cymevio.Common.Log;
using System.Drawing;
using System.IO;


using Cymevio.Database.Shared.Win.DataView;
using System.Text;
using DevComponents.DotNetBar.Controls;

namespace Cymevio.Database.Query.Editor
{
    #region Base ScriptWorkControl

    public class BaseScriptWorkControl : BaseWorkControl
    {
        #region Fields
        /// <summary>
        /// Storage service that SaveFile hands the stream to; the name it returns becomes the
        /// title.
        /// </summary>
        public IFileSystem _fileSys;
        public OutputViewer _outputViewer;
        private ScriptEditor _textEditor;

        public String FileExtension = ".sql";
        /// <summary>
        /// Uses the file-dialog filter format of description and pattern pairs separated by bars.
        /// </summary>
        public String FileFilter = "SQL File |*.sql|All Files(*.*)|*.*";

        #endregion Fields


        public BaseScriptWorkControl()
        {
            // ModuleName is passed to _fileSys.Save along with the connection.
            ModuleName = "Scripts";
        }
        public String Content
        {
            get
            {
                return _textEditor.TextContent;
            }
            set
            {
                _textEditor.TextContent = value;
            }
        }
        public ScriptEditor TextEditor
        {
            get { return _textEditor; }

            // This subscription is what keeps the control's IsDirty in step with edits in the
            // editor.
            set
            {
                _textEditor = value;
                _textEditor.TextEditor.TextEditorViewModel.PropertyChanged += TextEditorViewModel_PropertyChanged;
            }
        }

        private void _textEditor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }
        /// <summary>
        /// Writes the view-model flag only when it differs, so setting an unchanged value leaves
        /// the view model untouched.
        /// </summary>
        public override void IsDirtySet(Boolean IsDirty)
        {
            if (_textEditor.TextEditor.TextEditorViewModel.IsDirty != IsDirty)
                _textEditor.TextEditor.TextEditorViewModel.IsDirty = IsDirty;
        }

        /// <summary>
        /// Only the IsDirty property is copied up; other property changes are ignored.
        /// </summary>
        void TextEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDirty")
                IsDirty = _textEditor.TextEditor.TextEditorViewModel.IsDirty;
        }
        /// <summary>
        /// The stream is rewound first, so a stream that was already read is still loaded in full.
        /// The text is appended after any existing editor content, not swapped in. Disposing the
        /// StreamReader also closes fileStream.
        /// </summary>
        public override void OpenFile(string filePath, Stream fileStream)
        {
            _textEditor.CurrentFile = filePath;
            fileStream.Position = 0;
            using (System.IO.StreamReader sr = new System.IO.StreamReader(fileStream, System.Text.Encoding.UTF8))
            {
                string content = sr.ReadToEnd();
                _textEditor.AppendText(content);
            }
        }

        /// <summary>
        /// Example: ext "*.sql" becomes ".sql", and name "*Query1*" becomes "Query1", then
        /// "Query1.sql". An empty filePath takes that name, and filePath "scripts/a" becomes
        /// "scripts/a.sql". A null ext throws before the try and reaches the caller.
        /// </summary>
        public bool SaveFile(bool savelocal, string filePath, string name, string filter, string ext)
        {
            ext = ext.Trim('*');
            try
            {
                string file = name.Replace("*", " ");
                file = file.TrimEnd(' ');
                file = file.TrimStart(' ');

                file = file.EndsWith(ext, StringComparison.OrdinalIgnoreCase) ? file : file + ext;
                if (filePath == string.Empty) filePath = file;

                using (MemoryStream m = new MemoryStream())
                {
                    // The writer is flushed but not disposed, so the MemoryStream stays open.
                    // Without Flush, buffered text would not reach m.
                    StreamWriter sw = new StreamWriter(m);
                    sw.Write(_textEditor.TextContent);
                    sw.Flush();

                    // Rewinds so that Save reads the stream from the start.
                    m.Position = 0;
                    if (!filePath.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                        filePath += ext;

                    string titleName = _fileSys.Save(DbConnection, ModuleName, filePath, filter, ext, m);

                    // Dirty flags are cleared only after Save returns, so a failed save leaves the
                    // document marked dirty.
                    IsDirty = false;
                    Title = titleName;
                    _textEditor.ContentChanged = false;
                    _textEditor.CurrentFile = titleName;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure inside the try is shown in a dialog and reported as false.
                ims.ShowErrorDialog(ex);
                return false;
            }
        }
        #region Query log Factory copy

        public void LogOutputOld(de.Controls.DataGridViewX logView, NLogType type, String msg)
        {

        }

         
        /// <summary>
        /// The row holds five cells: type, blank, message, blank, lineColumn. This matches the
        /// status, description, message, time and position columns of AddQueryLog_Old. Information
        /// rows are green, Error red, Warning orange, and other types black.
        /// </summary>
        public void LogOutputOld(de.Controls.DataGridViewX logView, NLogType type, String msg, String lineColumn)
        {

            Color clr = Color.Black;
            switch (type)
            {
                case NLogType.Information: clr = Color.Green; break;
                case NLogType.Error: clr = Color.Red; break;
                case NLogType.Warning: clr = Color.Orange; break;
            }
            DataGridViewRow dgvr = new DataGridViewRow();
            dgvr.ReadOnly = true;

            DataGridViewTextBoxCell dc = new DataGridViewTextBoxCell();
            dc.Value = type;
            dgvr.Cells.Add(dc);
            DataGridViewTextBoxCell dc1 = new DataGridViewTextBoxCell();
            dc1.Value = string.Empty;
            dgvr.Cells.Add(dc1);
            dgvr.DefaultCellStyle.ForeColor = clr;

            DataGridViewTextBoxCell dc2 = new DataGridViewTextBoxCell();
            dc2.Value = msg;
            dgvr.Cells.Add(dc2);
            dgvr.DefaultCellStyle.ForeColor = clr;

            DataGridViewTextBoxCell dc4 = new DataGridViewTextBoxCell();
            dc4.Value = string.Empty;
            dgvr.Cells.Add(dc4);

            DataGridViewTextBoxCell dc3 = new DataGridViewTextBoxCell();
            dc3.Value = lineColumn;
            dgvr.Cells.Add(dc3);

            logView.Rows.Add(dgvr);

        }

        /// <summary>
        /// The tab item is stored in the row Tag so that logView_CellClick can get it back from a
        /// clicked row. Executing and unlisted statuses are shown in black.
        /// </summary>
        public void AddQueryLog_Old(de.Controls.DataGridViewX logView, BaseQueryInfo result, de.TabItem tabItem)
        {
            Color fontColor = Color.Black;
            DataGridViewRow dar = new DataGridViewRow();
            dar.Tag = tabItem;

            #region Change color
            switch (result.QueryStatus)
            {
                case QueryStatus.Executing: fontColor = Color.Black; break;
                case QueryStatus.Failed: fontColor = Color.Red; break;
                case QueryStatus.Success: fontColor = Color.Green; break;
                case QueryStatus.Warning: fontColor = Color.Orange; break;
            }
            #endregion

            DataGridViewTextBoxCell dgvtc = new DataGridViewTextBoxCell();
            dar.Cells.Add(dgvtc);
            dgvtc.Value = Cymevio.Database.Provider.EnumNames.FirstName(result.QueryStatus);
            DataGridViewTextBoxCell dgvtc1 = new DataGridViewTextBoxCell();
            dar.Cells.Add(dgvtc1);
            dgvtc1.Value = result.Description;
            dgvtc1.ToolTipText = result.Description;
            DataGridViewTextBoxCell dgvtc2 = new DataGridViewTextBoxCell();
            dar.Cells.Add(dgvtc2);
            dgvtc2.Value = result.Message;
            dgvtc2.ToolTipText = result.Message;
            DataGridViewTextBoxCell dgvtc4 = new DataGridViewTextBoxCell();
            dgvtc4.Value = result.ExecutingTimeAsStr;
            dar.Cells.Add(dgvtc4);

            DataGridViewTextBoxCell dgvtc3 = new DataGridViewTextBoxCell();
            dgvtc3.Value = result.LineColumn;
            dar.Cells.Add(dgvtc3);
            dar.DefaultCellStyle.ForeColor = fontColor;

            logView.Rows.Add(dar);
        }

        #endregion

        #region Copy services

        /// <summary>
        /// Copies every selected cell in the grid's clipboard format, and does nothing when no cell
        /// is selected.
        /// </summary>
        public virtual void copyAllLogView_Click(de.Controls.DataGridViewX logView, object sender, EventArgs e)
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

        /// <summary>
        /// Only the first entry of SelectedCells is copied, as plain text. A null cell value
        /// throws, and like any other exception it ends in the error dialog.
        /// </summary>
        public void copyLogView_Click(de.Controls.DataGridViewX logView, object sender, EventArgs e)
        {
            if (logView.SelectedCells.Count > 0)
            {
                try
                {
                    Clipboard.SetText(logView.SelectedCells[0].Value.ToString());
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        /// <summary>
        /// Only ExternalException, which the clipboard raises when it cannot be accessed, is
        /// caught; other exceptions reach the caller.
        /// </summary>
        public void CopyData(de.Controls.DataGridViewX logView)
        {
            if (logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    ////Add the selection to the clipboard.
                    Clipboard.SetDataObject(logView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException ex) { ims.ShowErrorDialog(ex); }
            }
        }

        #endregion

        #region View click
        public void logView_CellClick(de.Controls.DataGridViewX logView, object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header was clicked; it has no row to read.
            if (e.RowIndex == -1)
                return;

            de.TabItem curTabItem = null;

            // Only rows added by AddQueryLog_Old carry a TabItem in Tag; rows from LogOutputOld do
            // not.
            if (logView.Rows[e.RowIndex].Tag is de.TabItem)
            {
                curTabItem = (de.TabItem)logView.Rows[e.RowIndex].Tag;
            }
        }

        #endregion
    }
    #endregion
}
