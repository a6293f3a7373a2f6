// Stand-in for DevComponents DotNetBar's SuperGrid (WinForms), written for this suite: a grid model shown in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid
{
    /// <summary>Shows its PrimaryGrid (columns, rows and nested rows) in a read-only DataGridView.</summary>
    [ToolboxItem(false)]
    public class SuperGridControl : Control
    {
        /// <summary>
        /// Everything is shown read-only in this stub, unlike the real SuperGrid, whose cells can
        /// be edited.
        /// </summary>
        private readonly DataGridView view = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AutoGenerateColumns = false, BackgroundColor = SystemColors.Window
        };
        private int updating;

        public SuperGridControl()
        {
            PrimaryGrid = new GridPanel(this);
            view.Click += (s, e) => OnClick(e);
            Controls.Add(view);
        }

        protected override Size DefaultSize => new Size(200, 150);

        public GridPanel PrimaryGrid { get; }
        public FilterExprColors FilterExprColors { get; } = new FilterExprColors();
        public string LicenseKey { get; set; }

        public void BeginUpdate() => updating++;

        public void EndUpdate()
        {
            if (updating > 0)
                updating--;
            Show();
        }

        /// <summary>Fills the DataGridView from the grid's columns and rows.</summary>
        internal void Show()
        {
            GridPanel g = PrimaryGrid;
            if (updating > 0 || g.Updating)
                return;
            view.Rows.Clear();
            view.Columns.Clear();
            view.RowHeadersVisible = g.ShowRowHeaders;
            if (g.DefaultRowHeight > 0)
                view.RowTemplate.Height = g.DefaultRowHeight;
            view.CellBorderStyle = g.GridLines == GridLines.None ? DataGridViewCellBorderStyle.None
                : g.GridLines == GridLines.Horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
                : g.GridLines == GridLines.Vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.Single;
            foreach (GridColumn c in g.Columns)
            {
                var col = new DataGridViewTextBoxColumn { Name = c.Name, HeaderText = c.HeaderText ?? c.Name, Visible = c.Visible };
                c.CellStyles.Default.ApplyTo(col.DefaultCellStyle);
                view.Columns.Add(col);
            }
            if (view.Columns.Count == 0)
            {
                int n = g.Rows.Count == 0 ? 0 : g.Rows.Max(r => r.Cells.Count);
                for (int i = 0; i < n; i++)
                    view.Columns.Add("c" + i, "");
            }
            AddRows(g.Rows, 0);
        }

        private void AddRows(IEnumerable<GridRow> rows, int depth)
        {
            foreach (GridRow row in rows)
            {
                int i = view.Rows.Add();
                DataGridViewRow vr = view.Rows[i];
                for (int c = 0; c < row.Cells.Count && c < view.ColumnCount; c++)
                {
                    object value = row.Cells[c].Value;
                    // Nested rows are flattened below their parent, with the first cell indented
                    // four spaces per level (depth 2 gives eight spaces), where SuperGrid shows
                    // them as child rows that can be expanded and collapsed.
                    vr.Cells[c].Value = c == 0 && depth > 0 ? new string(' ', depth * 4) + value : value;
                    row.Cells[c].CellStyles.Default.ApplyTo(vr.Cells[c].Style);
                }
                AddRows(row.Rows, depth + 1);
            }
        }
    }

    public class FilterExprColors
    {
        public Color SysFunction { get; set; }
    }

    public enum GridLines { None, Horizontal, Vertical, Both }

    public class GridCaption
    {
        public bool Visible { get; set; }
        public string Text { get; set; }
    }

    /// <summary>Rows of a grid or of a parent row.</summary>
    public class GridItemsCollection : List<GridRow> { }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string name] => this.FirstOrDefault(c => c.Name == name);
    }

    /// <summary>The grid of a SuperGridControl: columns, rows and how they are shown.</summary>
    [ToolboxItem(false)]
    public class GridPanel : Component
    {
        private readonly SuperGridControl owner;
        private object dataSource;

        internal GridPanel(SuperGridControl owner) { this.owner = owner; }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridItemsCollection Rows { get; } = new GridItemsCollection();
        /// <summary>
        /// Caption and Footer are only stored and never shown here, though SuperGrid draws them
        /// above and below the rows.
        /// </summary>
        public GridCaption Caption { get; } = new GridCaption();
        public GridCaption Footer { get; } = new GridCaption();
        public GridLines GridLines { get; set; } = GridLines.Both;
        public bool AutoGenerateColumns { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
        /// <summary>
        /// ShowRowGridIndex and UseAlternateColumnStyle have no effect in this stub; SuperGrid uses
        /// them to show each row's index in its header and to colour alternate columns.
        /// </summary>
        public bool ShowRowGridIndex { get; set; }
        public bool UseAlternateColumnStyle { get; set; }
        public int DefaultRowHeight { get; set; }
        internal bool Updating { get; private set; }

        /// <summary>
        /// A DataTable, DataView or list of rows. Rows are made from it; columns too when AutoGenerateColumns
        /// is set, otherwise each column takes the field its DataPropertyName names.
        /// </summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Rows.Clear();
                DataView dv = value as DataView ?? (value as DataTable)?.DefaultView;
                if (dv != null)
                {
                    if (AutoGenerateColumns)
                    {
                        Columns.Clear();
                        foreach (DataColumn dc in dv.Table.Columns)
                            Columns.Add(new GridColumn { Name = dc.ColumnName, HeaderText = dc.ColumnName, DataPropertyName = dc.ColumnName });
                    }
                    foreach (DataRowView r in dv)
                        Rows.Add(new GridRow(Columns.Select(c => c.DataPropertyName != null && dv.Table.Columns.Contains(c.DataPropertyName) ? r[c.DataPropertyName] : null).ToArray()));
                }
                else if (value is IEnumerable list)
                    foreach (object o in list)
                        Rows.Add(new GridRow(o));
                Show();
            }
        }

        public void BeginDataUpdate() => Updating = true;

        public void EndDataUpdate()
        {
            Updating = false;
            Show();
        }

        public void EnsureVisible() => Show();

        private void Show()
        {
            foreach (GridRow row in Rows)
                row.Bind(Columns);
            owner?.Show();
        }
    }

    [ToolboxItem(false)]
    public class GridRow : Component
    {
        private List<GridColumn> columns = new List<GridColumn>();

        public GridRow(params object[] values)
        {
            foreach (object v in values ?? new object[0])
                Cells.Add(new GridCell { Value = v });
        }

        public List<GridCell> Cells { get; } = new List<GridCell>();
        public GridItemsCollection Rows { get; } = new GridItemsCollection();
        public object Tag { get; set; }

        public GridCell this[int index] => Cells[index];
        public GridCell this[GridColumn column] => Cells[columns.IndexOf(column)];
        public GridCell this[string name] => Cells[columns.FindIndex(c => c.Name == name)];

        internal void Bind(List<GridColumn> cols)
        {
            columns = cols;
            while (Cells.Count < cols.Count)
                Cells.Add(new GridCell());
        }
    }

    public class GridCell
    {
        public object Value { get; set; }
        public CellVisualStyles CellStyles { get; } = new CellVisualStyles();
    }

    public class GridColumn
    {
        public GridColumn() { }
        public GridColumn(string name) { Name = name; }

        public string Name { get; set; }
        public string HeaderText { get; set; }
        public string DataPropertyName { get; set; }
        public bool Visible { get; set; } = true;
        public CellVisualStyles CellStyles { get; } = new CellVisualStyles();
    }

    public class CellVisualStyles
    {
        public CellStyle Default { get; } = new CellStyle();
    }
}

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    /// <summary>Colours and font of a grid cell or column.</summary>
    public class CellStyle
    {
        public Background Background { get; } = new Background();
        public Font Font { get; set; }
        public Color TextColor { get; set; }

        internal void ApplyTo(System.Windows.Forms.DataGridViewCellStyle s)
        {
            if (!Background.Color1.IsEmpty)
                s.BackColor = Background.Color1;
            if (!TextColor.IsEmpty)
                s.ForeColor = TextColor;
            if (Font != null)
                s.Font = Font;
        }
    }

    public class Background
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
    }
}
