/*
 * Shows a DataTable in one of several views inside a WinForms work control. ViewDataAs creates
 * each viewer control on first use, docks it to fill, adds it to Controls and keeps it in a field.
 * Later calls reuse that control, load fresh text or data into it and bring it to the front, so
 * all viewers stay stacked and only the front one is visible. The tree view, and the grid view
 * when the default viewer is a grid, use DefaultViewerCtrl, which must be set before those views
 * are requested.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Util;
using Cymevio.Database.Base;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Controls;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Scripting.Extensions;
using Cymevio.Scripting.Framework;
using MongoDb = MongoDB.Driver;
using MongoDb_Bson = MongoDB.Bson;

namespace Cymevio.Database.Shared.Win.DataView {
    using Language = Cymevio.Language.Framework.Language;
    public class BaseDataViewer : BaseWorkControlWin {

        /// <summary>
        /// Viewer set from outside this method. The tree view always shows it, and the grid view
        /// shows it instead of its own grid when it is a DataGridViewEx.
        /// </summary>
        internal Control DefaultViewerCtrl;
        /// <summary>
        /// One editor serves the JSON, CSV and tab views. Its language is chosen only when it is
        /// created, from the view type requested at that moment.
        /// </summary>
        private ScriptEditor _jsonTextEditor;
        private ScriptEditor _xmlTextEditor;
        private WebVisualizer _webBrowser;
        private DataGridViewEx dataGridView;         

        /// <summary>
        /// Delegates to StringUtil.IsMatch so that derived viewers can filter text by a pattern.
        /// </summary>
        protected bool IsMatch(string input, String filter) {
            return StringUtil.IsMatch(input, filter);
        }
        
        /// <summary>
        /// The table is re-rendered on every call. A view type not handled below leaves the current
        /// display unchanged.
        /// </summary>
        internal void ViewDataAs(DataViewType viewType, DataTable dataTableCopy)
        {
            if (viewType == DataViewType.Html)
            {
                if (this._webBrowser == null)
                {
                    this._webBrowser = new WebVisualizer();
                    this._webBrowser.Dock = DockStyle.Fill;
                    this.Controls.Add(this._webBrowser);
                }
                // The HTML is rebuilt from the table each time, so the browser shows the current
                // rows rather than a cached page.
                var html = dataTableCopy.ToHtml();
                _webBrowser.VisualizeHtml(html);
                this._webBrowser.BringToFront();
            }
            else if (viewType == DataViewType.Json || viewType == DataViewType.Csv || viewType == DataViewType.Tab)
            {
                if (this._jsonTextEditor == null)
                {
                    this._jsonTextEditor = new ScriptEditor();
                    this._jsonTextEditor.Dock = DockStyle.Fill;
                    
                    if (viewType == DataViewType.Json)
                    {
                        this._jsonTextEditor.InitEditor(Language.JSON);
                    }
                    if(viewType == DataViewType.Csv)
                    {
                        this._jsonTextEditor.InitEditor(Language.CSV); 
                    }

                    this.Controls.Add(this._jsonTextEditor);
                }
                if(viewType == DataViewType.Json)
                {
                    this._jsonTextEditor.TextContent = dataTableCopy.ToJson();
                }
                else if (viewType == DataViewType.Tab)
                {
                    // The tab view passes one tab character as the separator, so columns are
                    // separated by a single tab.
                    this._jsonTextEditor.TextContent = dataTableCopy.ToCsv("\t");
                }
                else if (viewType == DataViewType.Csv)
                {
                    // The CSV view passes a semicolon as the separator.
                    this._jsonTextEditor.TextContent = dataTableCopy.ToCsv(";");
                }
                this._jsonTextEditor.BringToFront();
            }
            else if (viewType == DataViewType.Xml)
            {
                if (this._xmlTextEditor == null)
                {
                    this._xmlTextEditor = new ScriptEditor();
                    this._xmlTextEditor.Dock = DockStyle.Fill;
                    this._xmlTextEditor.InitEditor(Language.XML);
                    this.Controls.Add(this._xmlTextEditor);
                }                
                this._xmlTextEditor.TextContent = dataTableCopy.ToXml();
                this._xmlTextEditor.BringToFront();
            }
            else if (viewType == DataViewType.Grid)
            {
                // When the default viewer is already a grid, it is shown as it is, and
                // dataTableCopy is not bound to it.
                if (DefaultViewerCtrl is DataGridViewEx)
                {
                    this.DefaultViewerCtrl.BringToFront();
                    return;
                }

                if(this.dataGridView==null)
                {
                    this.dataGridView = new DataGridViewEx();
                    this.dataGridView.Dock = DockStyle.Fill;
                    this.Controls.Add(this.dataGridView);
                }
                // Binding replaces any table the private grid showed before.
                this.dataGridView.DataSource = dataTableCopy;
                this.dataGridView.BringToFront();
                
            }
            else if(viewType==DataViewType.Tree)
            {
                this.DefaultViewerCtrl.BringToFront();
            }
        }        
    }
}
