using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Maintenance;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main.Controls.Maintenance
{
    /// <summary>
    /// PostgreSQL maintenance panel: the tables of the connection as checkboxes, and VACUUM,
    /// VACUUM FULL, ANALYZE and REINDEX run on the checked ones; the server's report fills the grid.
    /// </summary>
    public class PostgreControl : BaseWorkControlWin
    {
        private readonly CheckedListBox tableList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly CheckBox analyzeCheck = new CheckBox { Text = "With Analyze", AutoSize = true };
        private PostgreMaintenance maintenance;

        public PostgreControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 130, FlowDirection = FlowDirection.TopDown };
            AddButton(buttons, "Vacuum", delegate { DoWork("Vacuum"); });
            AddButton(buttons, "Vacuum Full", delegate { DoWork("VacuumFull"); });
            buttons.Controls.Add(analyzeCheck);
            AddButton(buttons, "Analyze", delegate { DoWork("Analyze"); });
            AddButton(buttons, "Reindex", delegate { DoWork("Reindex"); });
            AddButton(buttons, "Select All", delegate { CheckAll(true); });
            AddButton(buttons, "Select None", delegate { CheckAll(false); });

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(tableList);
            split.Panel1.Controls.Add(buttons);
            split.Panel2.Controls.Add(resultGrid);
            Controls.Add(split);
        }

        private static void AddButton(Control parent, string text, EventHandler click)
        {
            var button = new Button { Text = text, Width = 115 };
            button.Click += click;
            parent.Controls.Add(button);
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            maintenance = new PostgreMaintenance(ims);
            PopulateTables();
        }

        public void PopulateTables()
        {
            tableList.Items.Clear();
            foreach (var table in DbProvider.LoadTableList(false))
                tableList.Items.Add(table.Name, true);
        }

        private void CheckAll(bool check)
        {
            for (int i = 0; i < tableList.Items.Count; i++)
                tableList.SetItemChecked(i, check);
        }

        public List<string> GetTableList()
        {
            var result = new List<string>();
            foreach (var item in tableList.CheckedItems)
                result.Add(item.ToString());
            return result;
        }

        /// <summary>
        /// Runs the named work on the checked tables and shows what the server reports.
        /// </summary>
        public DataTable DoWork(string workName)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable result = null;
            string analyze = analyzeCheck.Checked ? "ANALYZE" : string.Empty;
            switch (workName)
            {
                case "Vacuum":
                    result = maintenance.DoVacuum(DbProvider, PostgreMaintenance.VacuumTypes.None, analyze, GetTableList());
                    break;
                case "VacuumFull":
                    result = maintenance.DoVacuum(DbProvider, PostgreMaintenance.VacuumTypes.FULL, analyze, GetTableList());
                    break;
                case "Analyze":
                    result = maintenance.DoAnalyze(DbProvider, GetTableList());
                    break;
                case "Reindex":
                    result = maintenance.DoReIndex(DbProvider, GetTableList());
                    break;
            }
            resultGrid.DataSource = result;
            Cursor.Current = Cursors.Default;
            return result;
        }
    }
}
