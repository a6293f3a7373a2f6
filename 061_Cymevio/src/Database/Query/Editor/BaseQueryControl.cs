/*
 * Shared base for query editor panels that writes status rows into a log grid and ties each query
 * result row to its result tab. AddQueryLog puts the tab in the row's Tag, so that
 * logView_CellClick can later switch resultTabControl to that tab when the row is clicked. Log
 * writes simpler two-cell rows with no tab, and clicks on those rows do nothing. The copy handlers
 * put selected log cells on the clipboard and send failures to ims.ShowErrorDialog.
 */
using DevComponents.DotNetBar;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Shared.Win.Editor;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Query.Editor
{
    public class BaseQueryControl : BaseScriptWorkControl
    {
        #region Attributes

        public AdvancedQueryTextEditor textEditor;
        public DevComponents.DotNetBar.Controls.DataGridViewX logView;
        public DevComponents.DotNetBar.TabControl resultTabControl;

        /// <summary>
        /// Format string for result tab titles; with ResultCounter at 3, string.Format gives
        /// "Result(3)".
        /// </summary>
        public static readonly string titleFormat = "Result({0})";
        /// <summary>
        /// Starts at 0 and is not incremented by the code in this class.
        /// </summary>
        public int ResultCounter = 0;
        #endregion

        #region Constructor

        public BaseQueryControl()
        {
            
        }

        // Set while the editor text is replaced by the program (open, load), so change handlers
        // do not mark the document dirty.
        protected bool contentOpenedShield;

        public bool ContentChanged { get; set; }

        /// <summary>
        /// Takes the services of ifsp, the connection of provider and the dock tab; filePath and
        /// content are for the editors that load them.
        /// </summary>
        public virtual void Init(Form parent, Cymevio.Database.Provider.DatabaseProvider provider, DockContainerItem docItem, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, string filePath, string content)
        {
            // A null provider passes null connection data instead of throwing. The provider field
            // is assigned only after InitControl returns, so during InitControl the field still
            // holds its previous value.
            InitControl(parent, provider == null ? null : provider.ConnectionData, docItem, ifsp, (object)filePath);
            this.provider = provider;
        }

        public virtual void Init(Form parent, Cymevio.Database.Provider.DatabaseProvider provider, Cymevio.Common.Framework.IEditorService editorService, DockContainerItem docItem, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, string filePath, string content)
        {
            // The editorService argument is dropped, and the call goes to the overload without it.
            Init(parent, provider, docItem, ifsp, filePath, content);
        }

        public void LogOutput(DevComponents.DotNetBar.Controls.DataGridViewX logView, Cymevio.Common.Log.NLogType type, string msg)
        {
            LogOutputOld(logView, type, msg, string.Empty);
        }

        public void AddQueryLog(DevComponents.DotNetBar.Controls.DataGridViewX logView, Cymevio.Database.Objects.BaseQueryInfo result, TabItem tabItem)
        {
            AddQueryLog_Old(logView, result, tabItem);
        }

        public void Log(string type, string msg)
        {
            // The type string is matched exactly and case-sensitively, so a value like "error" or
            // an unknown type keeps black text. Despite its name, the color is applied as the
            // row's text color.
            Color backColor = Color.Black;
            if (type == "Summary") backColor = Color.Green;
            if (type == "Error") backColor = Color.Red;
            if (type == "Warning") backColor = Color.Orange;

            DataGridViewRow row = new DataGridViewRow();

            DataGridViewTextBoxCell c = new DataGridViewTextBoxCell();
            c.Value = type;
            row.Cells.Add(c);

            DataGridViewTextBoxCell info = new DataGridViewTextBoxCell();
            info.Value = msg;
            row.Cells.Add(info);

            // Rows from this method get no Tag, so clicking them never changes the selected result
            // tab.
            row.DefaultCellStyle.ForeColor = backColor;
            this.logView.Rows.Add(row);
        }

        public void AddQueryLog(QueryResultData result, TabItem tabItem)
        {
            Color backColor = Color.Black;

            DataGridViewRow row = new DataGridViewRow();
            // This Tag is what logView_CellClick reads to select the tab that holds this result.
            row.Tag = tabItem;

            // Status values outside these four cases keep black text; for example, Error gives red
            // and Info gives green.
            switch (result.QResult)
            {
                case QueryStatus.Success:
                    backColor = Color.Black;
                    break;
                case QueryStatus.Error:
                    backColor = Color.Red;
                    break;
                case QueryStatus.Info:
                    backColor = Color.Green;
                    break;
                case QueryStatus.Warning:
                    backColor = Color.Orange;
                    break;
            }

            DataGridViewTextBoxCell r = new DataGridViewTextBoxCell();
            row.Cells.Add(r);
            r.Value = Cymevio.Database.Provider.EnumNames.FirstName(result.QResult);

            DataGridViewTextBoxCell d = new DataGridViewTextBoxCell();
            row.Cells.Add(d);
            d.Value = result.Description;
            d.ToolTipText = result.Description;

            DataGridViewTextBoxCell m = new DataGridViewTextBoxCell();
            row.Cells.Add(m);
            m.Value = result.Message;
            m.ToolTipText = result.Message;

            DataGridViewTextBoxCell t = new DataGridViewTextBoxCell();
            // An ExecutingTime of 120 shows as "120 ms".
            t.Value = result.ExecutingTime.ToString() + " ms";
            row.Cells.Add(t);

            row.DefaultCellStyle.ForeColor = backColor;
            this.logView.Rows.Add(row);
        }

        public virtual void copyAllLogView_Click(object sender, EventArgs e)
        {
            if (this.logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    // GetClipboardContent copies every selected cell, not only the first. Any
                    // exception, including clipboard failures, is shown in the error dialog rather
                    // than thrown.
                    Clipboard.SetDataObject(this.logView.GetClipboardContent());
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        public void copyLogView_Click(object sender, EventArgs e)
        {
            if (this.logView.SelectedCells.Count > 0)
            {
                try
                {
                    // Only the first selected cell is copied. If its Value is null, ToString
                    // throws inside the try, and the error dialog shows it.
                    Clipboard.SetText(this.logView.SelectedCells[0].Value.ToString());
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        public void CopyData()
        {
            if (this.logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(this.logView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        public void logView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header row was clicked, and it has no row in Rows to
            // read.
            if (e.RowIndex == -1) return;

            // Rows added by Log have a null Tag, so the type test skips them.
            if (this.logView.Rows[e.RowIndex].Tag is TabItem)
            {
                TabItem item = (TabItem)this.logView.Rows[e.RowIndex].Tag;
                this.resultTabControl.SelectedTab = item;
            }
        }
        #endregion
    }
}
