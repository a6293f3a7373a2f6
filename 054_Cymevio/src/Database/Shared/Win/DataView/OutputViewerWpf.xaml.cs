/*
 * Shows query results as tabs and keeps a log list for a query editor. Results come in through
 * AddQueryResult, which splits a value by its shape (DataSet, list, dictionary or single value)
 * and passes each part to VisualizeItem. VisualizeItem builds a TabItem, and VisualizeValue picks
 * a Windows Forms viewer for it, which GetWinHost wraps for WPF. InitControl must run before
 * results arrive, because the viewers receive the services it stores. Log entries go into one
 * ObservableCollection bound to logView, and double-clicking an entry moves the editor caret to
 * that entry's line and column.
 */
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Charting;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Framework.Services;
using Cymevio.Shared.Wpf.Editor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.ObjectModel;

namespace Cymevio.Database.Shared.Win.DataView
{

    public partial class OutputViewerWpf : System.Windows.Controls.UserControl
    {
        public string FileFilter = "All Files(*.*)|*.*";
        private IApplicationService appSvc;
        ConnectionData cd;
        IFrameworkServiceProvider _ifsp;
        IMessageService ims;
        IMainService _mainService;
        ScriptEditorWpf _textEditor;
        /// <summary>
        /// Increases once per created tab and is never reset here, so tab names stay distinct even
        /// when one query id produces several tabs. For example, query 3 as the seventh tab gives
        /// "TabItem37".
        /// </summary>
        int tabCountter;
        /// <summary>
        /// Header formats: query id 4 with "Result" gives "4-Result", and with 12 rows gives
        /// "4-Result(12)".
        /// </summary>
        public static readonly string TabTitleFormat2 = "{0}-{1}";
        public static readonly string TabTitleFormat3 = "{0}-{1}({2})";

        /// <summary>
        /// Backing store for Logs; the constructor binds logView to the instance that exists at
        /// that time.
        /// </summary>
        ObservableCollection<BaseQueryInfo> _Logs = new ObservableCollection<BaseQueryInfo>();

        public OutputViewerWpf()
        {
            InitializeComponent();
            // Starts on the log tab and binds the list view to the log collection before any
            // entries exist.
            SelectedTab = tabItemLog;
            logView.ItemsSource = Logs;
        }



        /// <summary>
        /// Write-only; it must be set before log double-clicks can move the caret.
        /// </summary>
        public ScriptEditorWpf TextEditor
        {
            set { this._textEditor = value; }
        }

        public ItemCollection Tabs
        {
            get { return resultTabControl.Items; }
        }

        public System.Windows.Controls.ListView LogView
        {
            get { return logView; }
        }

        public TabItem SelectedTab
        {
            get { return (TabItem)resultTabControl.SelectedItem; }
            set { resultTabControl.SelectedItem = value; }
        }

        /// <summary>
        /// There is no bounds check, so tabIdx must be a valid index into Items.
        /// </summary>
        public void SelectTab(int tabIdx)
        {
            object tab = resultTabControl.Items[tabIdx];
            resultTabControl.SelectedItem = tab;
        }

        /// <summary>
        /// Assumes Items holds at least one tab; with none, the index would be -1.
        /// </summary>
        public void SelectLastTab()
        {
          
            object tab = resultTabControl.Items[resultTabControl.Items.Count - 1];
            resultTabControl.SelectedItem = tab;
            
        }

        /// <summary>
        /// Stores the services that VisualizeValue passes to each table and tree viewer; cd may be
        /// null, and the viewers then get a null DbProvider.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainService, ConnectionData cd)
        {
            _ifsp = ifsp;
            this.cd = cd;
            _mainService = mainService;
            ims = ifsp.GetService<IMessageService>();
            appSvc = ifsp.GetService<IApplicationService>();

        }

        /// <summary>
        /// Passes an empty title, no image and no column auto-sizing down the overload chain.
        /// </summary>
        public void AddQueryResult(BaseQueryInfo qinfo, bool select)
        {
            AddQueryResult(qinfo, "", (System.Drawing.Image)null, select);
        }

        public void AddQueryResult(BaseQueryInfo result, string title, System.Drawing.Image tabimg, bool select)
        {
            AddQueryResult(result, title, tabimg, select, false);
        }

        public void AddQueryResult(BaseQueryInfo qinfo, string title, System.Drawing.Image tabimg, bool select, bool autoSizeColumn)
        {
            // Null and DBNull results return here and create neither a tab nor a log entry.
            if (qinfo.Value == null || qinfo.Value == DBNull.Value) return;

            // Escaped queries and variable selections are only logged, never shown as tabs.
            if (qinfo.Value == null || qinfo.QueryType == QueryCommandType.Escaped)
            {
                AddQueryLog(qinfo, null);
                return;
            }
            if (qinfo.QueryType == QueryCommandType.SelectVariable)
            {
                AddQueryLog(qinfo, null);
                return;
            }

            // A DataTable is tested first, so a DataSet is looked for only when the value is not a
            // table.
            DataTable tableResult = qinfo.Value as DataTable;
            DataSet setResult = null;
            if (tableResult == null)
                setResult = qinfo.Value as DataSet;
            if (setResult != null)
            {
                // Each table in a DataSet gets its own tab, titled with the table's name.
                foreach (DataTable table in setResult.Tables)
                {
                    VisualizeItem(qinfo, qinfo.Id, table.TableName, table, table, qinfo.Query, select, autoSizeColumn);
                }
            }
            else if (qinfo.Value is List<object>)
            {
                List<object> list = qinfo.Value as List<object>;
                foreach (object value in list)
                {
                    VisualizeItem(qinfo, qinfo.Id, qinfo.Name, value, null, qinfo.Query, select, autoSizeColumn);
                }
            }
            else if (qinfo.Value is Dictionary<string, object>)
            {
                Dictionary<string, object> dic = qinfo.Value as Dictionary<string, object>;
                foreach (string key in dic.Keys)
                {
                    // Each dictionary entry gets its own tab; a key "a" gives "Result (a)".
                    string resultName = string.Format("Result ({0})", key);
                    object resultValue = dic[key];
                    VisualizeItem(qinfo, qinfo.Id, resultName, resultValue, null, qinfo.Query, select, autoSizeColumn);
                }
            }
            else
            {
                // Single values, including a lone DataTable, produce one tab; tableResult is null
                // when the value is not a table.
                VisualizeItem(qinfo, qinfo.Id, qinfo.Name, qinfo.Value, tableResult, qinfo.Query, select, autoSizeColumn);
            }
        }

        private void VisualizeItem(BaseQueryInfo qinfo, int queryId, string headerName, object resultData, DataTable resultAsTable, string query, bool select, bool autoSizeColumn)
        {
            // An empty header falls back to "Result", so query 4 with no name is titled
            // "4-Result".
            string resultName = headerName != string.Empty ? headerName : "Result";

            string tabHeaderText = string.Format(TabTitleFormat2, queryId, resultName);

            tabCountter++;

            TabItem tabItem = new TabItem ();
            tabItem.Header = tabHeaderText;
            tabItem.Name = "TabItem" + queryId.ToString() + tabCountter.ToString();
            tabItem.Header = tabHeaderText;

            // VisualizeValue may replace the header with a version that includes a count. A null
            // control means nothing can be shown, such as a zero-column table, and then no tab is
            // added.
            System.Windows.Forms.Control c = this.VisualizeValue(qinfo, tabItem, queryId, resultName, resultData, resultAsTable, query, autoSizeColumn);
            if (c != null)
            {
                c.Dock = DockStyle.Fill;              
                tabItem.Content = GetWinHost(c);
                resultTabControl.Items.Add(tabItem);
                if (select)
                    resultTabControl.SelectedItem = tabItem;
            }
        }

        /// <summary>
        /// Hosts a Windows Forms control inside WPF, stretched to fill its container.
        /// </summary>
        public static System.Windows.Forms.Integration.WindowsFormsHost GetWinHost(System.Windows.Forms.Control ctrl)
        {

            System.Windows.Forms.Integration.WindowsFormsHost winHost = new System.Windows.Forms.Integration.WindowsFormsHost();
            winHost.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            winHost.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            winHost.Child = ctrl;
            return winHost;
        }

        /// <summary>
        /// WPF-native counterpart of VisualizeValue that handles only tables and DataTree values
        /// and returns null for anything else. The title is set only for tables, where it takes the
        /// table name.
        /// </summary>
        System.Windows.Controls.Control VisualizeValueWpfBETA(object resultValue, string resultQuery, bool autoSizeColumn, out string title)
        {
            title = string.Empty;


            if (resultValue == null)
            {
               return null;
            }

            DataTree tree = resultValue as DataTree;

            DataTable dataTable = resultValue as DataTable;

            Type resultValueType = resultValue.GetType() ;

            if (dataTable != null && tree == null)
            {
                DatabaseProvider dp = this.cd != null ? this.cd.DbProvider : null;

                TableDataViewWpf arsw = new TableDataViewWpf();
                arsw.InitControl(this._ifsp, this.appSvc, this._mainService, this.ims, null);
                arsw.PopulateData(dataTable, resultQuery, dp);

                title = dataTable.TableName;
                return arsw;

            }
            else if (tree != null)
            {
                TreeDataViewWpf cjv = new TreeDataViewWpf();
                cjv.InitControl(this._ifsp, this.appSvc, this._mainService, this.ims, null);
                cjv.PopulateData(cd, tree, resultQuery);

                return cjv;
            }

            return null;
        }

        /// <summary>
        /// Picks a viewer by testing in this order: table, image, Windows Forms control, chart
        /// container, Url or Html data type, string or value type by its content, DataTree, then
        /// JSON text for everything else.
        /// </summary>
        System.Windows.Forms.Control VisualizeValue(BaseQueryInfo qinfo, TabItem tabItem, int id, string resultName, object resultValue, DataTable dataTable, string resultQuery, bool autoSizeColumn)
        {
            

            if (resultValue == null)
            {
                return null;
            }

            DataTree tree = resultValue as DataTree;

            // When the value is not a DataTree, the dataTable argument is replaced by the value's
            // own cast, so a non-table value leaves dataTable null here.
            if (tree == null)
                dataTable = resultValue as DataTable;
                
            Type resultValueType = null;
            // The runtime type is read only for values that are not tables, and the string and
            // value-type branch below depends on it.
            if (dataTable == null)
                resultValueType = resultValue.GetType() ;

            if (dataTable != null && tree == null)
            {
                // A table without columns yields no control, so VisualizeItem adds no tab for it.
                if (dataTable.Columns.Count == 0)
                {
                    return null;
                }

                DatabaseProvider dp = this.cd != null ? this.cd.DbProvider : null;

                TableDataView arsw = new TableDataView();
                if(autoSizeColumn)
                    arsw.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
                arsw.InitControl(this._ifsp, this.appSvc, this._mainService, this.ims, null);
                arsw.PopulateData(dataTable, resultQuery, dp);


                // Header gains the row count; id 2, "Result" and 15 rows give "2-Result(15)".
                tabItem.Header = string.Format(TabTitleFormat3 , id, resultName, dataTable.Rows.Count);
                return arsw;

            }
            else if (resultValue is System.Drawing.Image)
            {
                ImageVisualizer ippc = new ImageVisualizer();
                ippc.VisualizeImage((System.Drawing.Bitmap)resultValue);
                return ippc;
            }
            else if (resultValue is System.Windows.Forms.Control)
            {
                // A Chart is wrapped in a ChartVisualizer, while any other Windows Forms control
                // is hosted as it is, so that same instance becomes the tab content.
                if (resultValue is System.Windows.Forms.DataVisualization.Charting.Chart)
                {
                    ChartVisualizer cppc = new ChartVisualizer();
                    cppc.VisualizeChart((System.Windows.Forms.DataVisualization.Charting.Chart)resultValue);

                    return cppc;
                }

                return (System.Windows.Forms.Control)resultValue;
            }
            else if (resultValue is IChartContainer)
            {
                IChartContainer container = (IChartContainer)resultValue;
                ChartVisualizer cppc = new ChartVisualizer();
                cppc.VisualizeData(container);

                return cppc;
            }
            // The query's declared data type is checked before the value is inspected, and the
            // value is turned into text with ToString.
            if (qinfo.DataType == QueryDataType.Url)
            {
                string url = resultValue.ToString();
                WebVisualizer wpd = new WebVisualizer();
                wpd.VisualizeLink(url);

                return wpd;
            }

            if (qinfo.DataType == QueryDataType.Html)
            {
                string html = resultValue.ToString();
                WebVisualizer wpd = new WebVisualizer();
                wpd.VisualizeHtml(html);

                return wpd;
            }
          
            if (resultValueType != null)
            {
                if (resultValueType.Name == "String" ||
                    resultValueType.IsValueType)
                {
                    string value = resultValue.ToString();
                    bool http = value.StartsWith(@"http://", StringComparison.OrdinalIgnoreCase) ||
                                                   value.StartsWith(@"https://", StringComparison.OrdinalIgnoreCase) ||
                                                   value.StartsWith(@"www", StringComparison.OrdinalIgnoreCase);
                    bool filePath = false;
                    // A second character of ':' marks a drive path. "C:\a.txt" matches, while "C:"
                    // has length 2 and is not tested.
                    if (value.Length > 2)
                    {
                        filePath = (value[1] == ':');
                    }

                    bool html = value.StartsWith(@"<!doctype html", StringComparison.OrdinalIgnoreCase) ||
                                                   value.StartsWith(@"<html", StringComparison.OrdinalIgnoreCase) ||
                                                   value.StartsWith(@"<xhtml", StringComparison.OrdinalIgnoreCase) ||
                                                   value.StartsWith(@"<xml", StringComparison.OrdinalIgnoreCase) 
                                                   ;


                    if (http || filePath || html)
                    {
                        WebVisualizer wpd = new WebVisualizer();
                        wpd.VisualizeData(value, this.ims);

                        return wpd;
                    }
                    // Plain text that is not a link, path or markup goes to a text viewer.
                    TextVisualizer txtv = new TextVisualizer();
                    txtv.VisualizeData(resultValue, this.ims);
                    txtv.Dock = DockStyle.Fill;
                    return txtv;
                }
            }
            // A tree's header shows its item count; id 5 with 3 items gives "5-Result(3)".
            if (tree != null)
            {
  
                TreeDataView cjv = new TreeDataView();
                cjv.InitControl(this._ifsp, this.appSvc, this._mainService, this.ims, null);
                cjv.PopulateData(cd, tree, resultQuery);
                tabItem.Header = string.Format(TabTitleFormat3, id.ToString(), resultName, tree.Items.Count);
                return cjv;
            }


            // Any other object is shown as JSON text.
            TextVisualizer txtv1 = new TextVisualizer();
            txtv1.VisualizeDataAsJson(resultValue);
            txtv1.Dock = DockStyle.Fill;
            return txtv1;
        }

        private void listViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            BaseQueryInfo result = (sender as System.Windows.Controls.ListViewItem).Content as BaseQueryInfo;
            if (result != null)
            {
                try
                {
                    string lc = result.LineColumn.Trim(new char[] { '(' });
                    lc = lc.Trim(new char[] { ')' });
                  
                    string[] coord = lc.Split(new char[] { ':' });
                    if (coord.Length == 1)
                        coord = lc.Split(new char[] { '/' });

                    if (coord[0].Trim() != string.Empty)
                    {
                        int col = 0;
                        int line = int.Parse(coord[0].Trim());
                        if (coord.Length > 1)
                        {
                            col = int.Parse(coord[1].Trim());
                        }
                        _textEditor.MoveCaretToLocation(line, col);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void lvItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
          
        }

        private void logView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
          
            
        }



        /// <summary>
        /// Delegates to ClearOutputTabs, so the log entries are kept.
        /// </summary>
        public void ClearOutput()
        {
            ClearOutputTabs();
        }

        /// <summary>
        /// First disposes the TableDataView hosted in every tab, including the first; other hosted
        /// controls are removed without being disposed.
        /// </summary>
        public void ClearOutputTabs()
        {
            foreach (TabItem ti in resultTabControl.Items)
            {
                System.Windows.Forms.Integration.WindowsFormsHost host = ti.Content as System.Windows.Forms.Integration.WindowsFormsHost;
                TableDataView tritc = host != null ? host.Child as TableDataView : null;
                if (tritc != null)
                {
                    tritc.Dispose();
                    tritc = null;
                }
            }

            // Removes tabs from the end and stops at index 1, so the first tab stays. With 4
            // items, indexes 3, 2 and 1 are removed.
            for (int i = resultTabControl.Items.Count; i > 1; i--)
            {
                resultTabControl.Items.RemoveAt(i - 1);
            }
        }

        /// <summary>
        /// Removes every tab at startIndex or later, working backward so the remaining indexes stay
        /// valid. With 5 items and startIndex 2, it removes indexes 4, 3 and 2; startIndex 0 clears
        /// all tabs. Every item must be a TabItem for the cast to succeed.
        /// </summary>
        public void ClearOnlyOutputTabs(int startIndex)
        {
            for (int i = resultTabControl.Items.Count; i > startIndex; i--)
            {
                System.Windows.Forms.Integration.WindowsFormsHost host = ((TabItem)resultTabControl.Items[i - 1]).Content as System.Windows.Forms.Integration.WindowsFormsHost;
                TableDataView tritc = host != null ? host.Child as TableDataView : null;
                if (tritc != null)
                {
                    tritc.Dispose();
                    tritc = null;
                }
                resultTabControl.Items.RemoveAt(i - 1);
            }
        }

        /// <summary>
        /// Appends to the bound collection, so the list view shows the entry at once.
        /// </summary>
        public  void AddQueryLog(BaseQueryInfo result, TabItem tabItem)
        {
            this._Logs.Add(result);        
        }

        public ObservableCollection<BaseQueryInfo> Logs
        {
            get { return _Logs; }
            // Replaces only the field; logView.ItemsSource keeps whatever collection it was bound
            // to before.
            set
            {
                _Logs = value;
            }
        }

        /// <summary>
        /// Maps the status text, case-sensitively: "Error" becomes InvalidQuery, "Summary" becomes
        /// Summary, and anything else, including null, becomes Successful.
        /// </summary>
        public  void AddLog(object value, string status, string info, string desc, string time, string lineColumn, TabItem tabItem)
        {
            BaseQueryInfo qinfo = new BaseQueryInfo();
            
           
            qinfo.Description = desc;
            qinfo.Message  = info;
            qinfo.ExecutingTimeAsStr = time;
            qinfo.LineColumn = lineColumn;
            if (status == "Error")
            {
                qinfo.QueryStatus = QueryStatus.InvalidQuery;
            }
            else if (status == "Summary")
                qinfo.QueryStatus = QueryStatus.Summary;
            else
                qinfo.QueryStatus = QueryStatus.Successful;

           
            // Adds through the Logs property, so the entry goes to whichever collection is
            // currently assigned.
            Logs.Add(qinfo);
        }

        /// <summary>
        /// Convenience overloads fill the missing text fields with empty strings.
        /// </summary>
        public void AddLog(string type, string desc)
        {
            AddLog (null, type, "", desc, "", "", null);
        }

        public void AddLog(string type, string info, string desc)
        {
            AddLog(null, type, info, desc, string.Empty, "", null);
        }

        public void AddLog(string type, string info, string desc, string time, string line)
        {
            AddLog(null, type, info, desc, time, line, null);
        }

        public void ClearLogRows()
        {
            Logs.Clear();
        }

        void CopyData()
        {
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyData();
        }

        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ClearLogRows();
        }

        /// <summary>
        /// Gives the description column the width left over after 610 units, with a minimum of 100.
        /// An ActualWidth of 900 gives 290, and 650 gives 40, which is raised to 100.
        /// </summary>
        private void logView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double w = logView.ActualWidth - 610;
            chDesc.Width= w >  100 ? w : 100; ;
        }

        /// <summary>
        /// Copies the selected entry's message and description, joined by a space; nothing is
        /// copied when no entry is selected.
        /// </summary>
        private void miClick_Copy(object sender, RoutedEventArgs e)
        {
            object itm = this.logView.SelectedItem;
            if (itm == null)
                return;

            BaseQueryInfo qinfo = itm as BaseQueryInfo;
            if (qinfo != null)
            {
                System.Windows.Clipboard.SetText(qinfo.Message + " " + qinfo.Description);
            }
        }
    }

    /// <summary>
    /// One-way converter that expects the whole BaseQueryInfo as its bound value and returns the
    /// FirstName() of its QueryStatus; ConvertBack always throws NotSupportedException.
    /// </summary>
    public class StatusImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return ((BaseQueryInfo)value).QueryStatus.FirstName();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
}
