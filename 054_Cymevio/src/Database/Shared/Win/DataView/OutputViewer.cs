/*
 * A tab control whose first tab is a read-only five-column message grid and whose later tabs each
 * hold an OutputDataView for one table or DataSet result. All AddLog overloads add one row,
 * filling the columns they are not given with empty strings, and AddQueryLog maps a query's info
 * onto those columns. AddQueryResult passes the provider set by InitControl to each new view when
 * there is one. ClearOutputTabs removes and disposes every result tab and resets the counter used
 * to name unnamed tabs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// The output pane of a WinForms script editor: the first tab is the message log, each query
    /// result gets a tab of its own after it.
    /// </summary>
    public class OutputViewer : DevComponents.DotNetBar.TabControl
    {
        /// <summary>
        /// ClearOutputTabs recognises this tab by reference and keeps it.
        /// </summary>
        private readonly TabItem logTab = new TabItem { Text = "Messages" };
        private readonly DataGridViewX logView = new DataGridViewX();
        private IFrameworkServiceProvider ifsp;
        /// <summary>
        /// Numbers unnamed result tabs. It rises for every result tab, named or not, and
        /// ClearOutputTabs resets it.
        /// </summary>
        private int resultCount;

        public OutputViewer()
        {
            logView.AllowUserToAddRows = false;
            logView.ReadOnly = true;
            logView.RowHeadersVisible = false;
            logView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string col in new[] { "Type", "Info", "Description", "Time", "Line" })
                logView.Columns.Add(col, col);
            var panel = new TabControlPanel();
            panel.Controls.Add(logView);
            logView.Dock = DockStyle.Fill;
            logTab.AttachedControl = panel;
            // The panel is both a child control and the tab's AttachedControl, and ClearOutputTabs
            // undoes both.
            Controls.Add(panel);
            Tabs.Add(logTab);
        }

        public DataGridViewX LogView
        {
            get { return logView; }
        }

        public ScriptEditor TextEditor { get; set; }

        public IMainService MainService { get; private set; }

        public ConnectionData Connection { get; private set; }

        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainService, ConnectionData cd)
        {
            this.ifsp = ifsp;
            MainService = mainService;
            Connection = cd;
        }

        public void SelectTab(int n)
        {
            SelectedTabIndex = n;
        }

        public void AddLog(string type, string desc)
        {
            AddLog(type, string.Empty, desc, string.Empty, string.Empty);
        }

        public void AddLog(string type, string info, string desc)
        {
            AddLog(type, info, desc, string.Empty, string.Empty);
        }

        public void AddLog(string type, string info, string desc, string time, string line)
        {
            logView.Rows.Add(type, info, desc, time, line);
        }

        public void AddQueryLog(BaseQueryInfo qinfo, TabItem tabItem)
        {
            // The query status name fills Type, the message fills Info, and the execution time and
            // line/column fill the last two columns.
            AddLog(qinfo.QueryStatus.FirstName(), qinfo.Message, qinfo.Description, qinfo.ExecutingTimeAsStr, qinfo.LineColumn);
        }

        /// <summary>
        /// A table or data set result opens a grid tab; any other value is written to the log.
        /// </summary>
        public void AddQueryResult(BaseQueryInfo qinfo, bool select)
        {
            object value = qinfo.Value;
            // A null or DBNull result adds nothing, not even a log row.
            if (value == null || value == DBNull.Value)
                return;
            if (!(value is DataTable) && !(value is DataSet))
            {
                // A scalar result becomes a log row with the query text as Info and its string
                // form as Description.
                AddLog("Result", qinfo.Query, Convert.ToString(value));
                return;
            }
            var view = new OutputDataView();
            // Without an earlier InitControl, the view is created without a service provider.
            if (ifsp != null)
                view.InitControl(ifsp);
            view.PopulateData(value, qinfo.Description, qinfo.DbProvider);
            var panel = new TabControlPanel();
            panel.Controls.Add(view);
            view.Dock = DockStyle.Fill;
            resultCount++;
            // The counter is raised before use, so the first unnamed result is Result1. For
            // example, query Id 2 with no Name as the third result gives the tab title
            // "2-Result3".
            var tab = new TabItem { Text = string.Format("{0}-{1}", qinfo.Id, string.IsNullOrEmpty(qinfo.Name) ? "Result" + resultCount : qinfo.Name) };
            tab.AttachedControl = panel;
            Controls.Add(panel);
            Tabs.Add(tab);
            if (select)
                SelectedTab = tab;
        }

        public void ClearLogRows()
        {
            logView.Rows.Clear();
        }

        /// <summary>
        /// Removes the result tabs; the log tab stays.
        /// </summary>
        public void ClearOutputTabs()
        {
            // The loop runs backwards so that removing a tab does not shift tabs not yet visited.
            for (int i = Tabs.Count - 1; i >= 0; i--)
            {
                TabItem tab = Tabs[i];
                if (tab == logTab)
                    continue;
                Tabs.Remove(tab);
                if (tab.AttachedControl != null)
                {
                    Controls.Remove(tab.AttachedControl);
                    // Disposing the panel also disposes the OutputDataView it contains.
                    tab.AttachedControl.Dispose();
                }
            }
            resultCount = 0;
            SelectedTab = logTab;
        }
    }
}
