/*
 * Extends BaseTableDataView with a WinForms grid and a paging tool strip. In the workbench path,
 * InitControl receives a DataDocument, sets the table, select command and start row, then calls
 * InternalPopulateData to fill the grid, row count, range label and button states. The
 * PopulateData overloads show an already loaded table with paging hidden. The buttons call First,
 * Back, Next and Last, and PageData reloads Count rows from Start through SelectAndPopulateData.
 * The supportsPaging flag, set only by ShowPaging, decides whether the paging buttons can ever be
 * enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Grid of a table's (or a query's) rows with a paging bar: First, Back, Next and Last fetch
    /// the previous or next Count rows through the provider.
    /// </summary>
    public class TableDataView : BaseTableDataView
    {
        private readonly DataGridView dataGridView = new DataGridView();
        private readonly ToolStripButton btnFirst = new ToolStripButton("|<");
        private readonly ToolStripButton btnBack = new ToolStripButton("<");
        private readonly ToolStripButton btnNext = new ToolStripButton(">");
        private readonly ToolStripButton btnLast = new ToolStripButton(">|");
        private readonly ToolStripLabel lbRange = new ToolStripLabel();
        private readonly ToolStripLabel lbRows = new ToolStripLabel();
        private readonly ToolStripLabel lbQuery = new ToolStripLabel();
        private readonly ToolStrip toolStrip = new ToolStrip();
        /// <summary>
        /// Changed only through ShowPaging, so the flag and the visibility of the paging controls
        /// stay in step.
        /// </summary>
        private bool supportsPaging;

        public TableDataView()
        {
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.ReadOnly = true;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            btnFirst.Click += (s, e) => First();
            btnBack.Click += (s, e) => Back();
            btnNext.Click += (s, e) => Next();
            btnLast.Click += (s, e) => Last();
            // The range label sits between the back and forward buttons, and the row count and
            // query text follow the separator.
            toolStrip.Items.AddRange(new ToolStripItem[] { btnFirst, btnBack, lbRange, btnNext, btnLast, new ToolStripSeparator(), lbRows, lbQuery });
            // The Fill grid is added before the strip so the strip takes its edge first and the
            // grid fills the rest. In the other order the grid would cover the strip.
            Controls.Add(dataGridView);
            Controls.Add(toolStrip);
            // Paging stays hidden until a document that supports it arrives.
            ShowPaging(false);
        }

        public DataGridView Grid
        {
            get { return dataGridView; }
        }

        public DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            set { dataGridView.AutoSizeColumnsMode = value; }
        }

        /// <summary>
        /// Opened as a workbench tab: data is the DataDocument of the first page (or a DataSet whose
        /// first table is shown).
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd, Form parentForm, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            base.InitControl(module, cd, parentForm, dockItem, ifsp, pitem, data);
            if (cd != null)
                DbProvider = cd.DbProvider;
            var doc = data as DataDocument;
            if (doc != null)
            {
                dataDoc = doc;
                // The document's database object is preferred, with its table as fallback. Without
                // either, no select command is built and paging stays off.
                CurrentData = doc.Dbo ?? doc.table;
                if (CurrentData != null)
                {
                    currentTableName = CurrentData.Name;
                    currentSchemaName = CurrentData.Schema;
                    // The select command is kept for later page loads.
                    QueryCommand = DbProvider.GetSelectCmd(CurrentData.Schema, CurrentData.Name, CurrentData);
                }
                Start = doc.Start;
                ShowPaging(doc.SupportsPaging && CurrentData != null);
                InternalPopulateData(doc);
            }
            else if (data is DataSet ds && ds.Tables.Count > 0)
                PopulateData(ds.Tables[0], string.Empty, DbProvider);
        }

        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainService)
        {
            InitControl(ifsp, mainService, null);
        }

        // Services not handed over (null) are taken from ifsp.
        public void InitControl(IFrameworkServiceProvider ifsp, IMainService mainService, IFileSystem ifs)
        {
            InitControl(ifsp, null, mainService, null, ifs);
        }

        public void InitControl(IFrameworkServiceProvider ifsp, IApplicationService appService, IMainService mainService, IMessageService ims, IFileSystem ifs)
        {
            this.ifsp = ifsp;
            this.mainService = mainService;
            // An explicitly passed service wins. Otherwise it comes from ifsp, and a null ifsp
            // leaves it null.
            iapp = appService ?? ifsp?.GetService<IApplicationService>();
            this.ims = ims ?? ifsp?.GetService<IMessageService>();
            fileSys = ifs ?? ifsp?.GetService<IFileSystem>();
        }

        /// <summary>
        /// Shows a result that is already loaded (a query result), without paging.
        /// </summary>
        public void PopulateData(DataTable dt, string description, DatabaseProvider provider)
        {
            InitData(provider, dt);
            ShowPaging(false);
            dataGridView.DataSource = dt;
            // Editing is allowed only when a provider is given and it supports data editing.
            dataGridView.ReadOnly = provider == null || !provider.SupportDataEdit;
            lbRows.Text = string.Format(rowsCountStr, dt.Rows.Count);
            // Newlines become spaces so that a multi-line query fits the one-line label.
            lbQuery.Text = (description ?? string.Empty).Replace('\n', ' ');
        }

        /// <summary>
        /// A DataSet shows its first table; any other value is shown as a one-cell table.
        /// </summary>
        public virtual void PopulateData(object data, string description, DatabaseProvider provider)
        {
            var table = data as DataTable;
            if (table == null && data is DataSet ds && ds.Tables.Count > 0)
                table = ds.Tables[0];
            // Any other value becomes a one-column "Value" table with one row: 42 shows as "42",
            // and null shows as an empty cell because Convert.ToString returns an empty string for
            // null.
            if (table == null)
            {
                table = new DataTable("Result");
                table.Columns.Add("Value");
                table.Rows.Add(Convert.ToString(data));
            }
            PopulateData(table, description, provider);
        }

        protected override void InternalPopulateData(DataDocument doc)
        {
            dataTable = doc.DataTable;
            // Both fields refer to the same table here. SetFilteredData later shows whatever
            // dataTableCopy then holds.
            dataTableCopy = doc.DataTable;
            dataGridView.DataSource = dataTableCopy;
            lbRows.Text = string.Format(rowsCountStr, dataTable.Rows.Count);
            // Start 101 with 50 rows gives "101 - 150", and an empty first page gives "1 - 0".
            lbRange.Text = doc.Start + " - " + (doc.Start + dataTable.Rows.Count - 1);
            // A short page is the last one.
            bool more = dataTable.Rows.Count >= Count;
            btnNext.Enabled = supportsPaging && more;
            btnLast.Enabled = supportsPaging && more;
            // On the first page, where Start is 1, First and Back are disabled.
            btnBack.Enabled = supportsPaging && doc.Start > 1;
            btnFirst.Enabled = supportsPaging && doc.Start > 1;
        }

        public override void SetFilteredData()
        {
            dataGridView.DataSource = dataTableCopy;
            lbRows.Text = string.Format(rowsCountStr, dataTableCopy.Rows.Count);
        }

        public override void PageData()
        {
            // Start is raised to 1 if it is lower, so the reload never begins before the first
            // row.
            if (Start < 1)
                Start = 1;
            SelectAndPopulateData(Start, Count);
        }

        private void ShowPaging(bool show)
        {
            supportsPaging = show;
            // Hiding paging also clears supportsPaging, which keeps InternalPopulateData from
            // enabling buttons that cannot be seen.
            btnFirst.Visible = btnBack.Visible = btnNext.Visible = btnLast.Visible = lbRange.Visible = show;
        }
    }
}
