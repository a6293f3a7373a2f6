/*
 * DataGridView that paints a pivot table with merged header cells. The first
 * PivotColumnFieldsCount rows hold column headers and the first PivotRowFieldsCount columns hold
 * row headers. Runs of equal values in them are painted over as one filled, bordered block with
 * the text drawn once. Row post-painting merges the header cells of the row being painted, and
 * scrolling immediately repaints the visible header region with a new Graphics. Both paths use the
 * pen, brush and colors that OnRowPrePaint creates on the first row paint.
 */
using System;
using System.Linq;
using DevComponents.DotNetBar.Controls;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Rendering;
using System.ComponentModel;
using Pivot = Cymevio.Table.Core.Cross;


namespace Cymevio.Business.Table.Controls
{
    public class PivotDataGridView : DataGridViewX
    {



        private Pivot.PivotTableDefinition _PivotTableDefinition;
        /// <summary>
        /// Setting a definition also applies its data field's default style to every row.
        /// </summary>
        public Pivot.PivotTableDefinition PivotTableDefinition
        {
            get { return _PivotTableDefinition; }
            set 
            { 
                _PivotTableDefinition = value;
                this.RowsDefaultCellStyle = _PivotTableDefinition.DataField.DefaultStyle;
            }
        }

        /// <summary>
        /// Backs PivotColumnFieldsCount, the number of leading rows used as column headers. Both
        /// counts start at -1, which keeps OnRowPostPaint from merging anything until they are set.
        /// </summary>
        private int pivotColumnFieldsCOunt = -1;
        public int PivotRowFieldsCount
        {
            get { return pivotRowFieldsCOunt; }
            set { pivotRowFieldsCOunt = value; }
        }

        /// <summary>
        /// Backs PivotRowFieldsCount, the number of leading columns used as row headers.
        /// </summary>
        private int pivotRowFieldsCOunt = -1;
        public int PivotColumnFieldsCount
        {
            get { return pivotColumnFieldsCOunt; }
            set { pivotColumnFieldsCOunt = value; }
        }

        

       
        private const int width = 12;
        /// <summary>
        /// Never assigned in this class, so it stays false and the brush below takes the normal
        /// fore color.
        /// </summary>
        private readonly Boolean isSelected;
        private SizeF size = new SizeF(10.0f, 13.0f); 

        private SolidBrush brush;
        private Office2007DataGridViewColorTable colors;
        private Pen gridPen;
        private bool isLoad;

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            // Runs once: the color table, grid pen and text brush are built on the first row paint
            // and reused by every later merge.
            if (!this.isLoad)
            {
                this.colors = this.GetColorTable();
                this.gridPen = new Pen(this.colors.ColumnHeaderNormalBorder);
                this.brush = new SolidBrush(this.isSelected ? base.DefaultCellStyle.SelectionForeColor : base.DefaultCellStyle.ForeColor);
                this.isLoad = true;
            }
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            // Drawing right after the scroll, through a Graphics created for the control, puts the
            // merged blocks over the newly shown headers before base.OnScroll raises the Scroll
            // event.
            using (Graphics grap = this.CreateGraphics())
            {
                this.MergeRowHeadersOnScroll(false, grap, this.gridPen, this.brush);
                this.MergeColumnsAllCellsOnScroll(false, grap, this.gridPen, this.brush);
            }
            base.OnScroll(e);
        }



        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            // Rows 0 to pivotColumnFieldsCOunt - 1 are column-header rows, and their merging
            // starts at column pivotRowFieldsCOunt, the first column after the row headers. For
            // example, with 2 row fields and 1 column field, row 0 merges from column 2 onward.
            if (e.RowIndex <= this.pivotColumnFieldsCOunt - 1)
            {
                this.MergeColumnHeaders(this.pivotRowFieldsCOunt, e.RowIndex, false, e.Graphics, this.gridPen, this.brush);
            }
            // Every row-header column is merged for the row just painted, so a block spanning
            // several rows is redrawn whenever any of its rows is painted.
            for (int k = 0; k < pivotRowFieldsCOunt; k++)
            {
                this.MergeRowHeaders(e.RowIndex, k, false, e.Graphics, this.gridPen, this.brush);
            }

            base.OnRowPostPaint(e);
        }



        

        private void MergeRowHeadersOnScroll(bool isSelected, Graphics g, Pen gridPen, SolidBrush brush)
        {
            // Does nothing once the first displayed column lies past the row-header columns.
            if (base.FirstDisplayedCell.ColumnIndex > this.pivotRowFieldsCOunt)
            {
                return;
            }
            for (int j = 0; j < this.pivotRowFieldsCOunt; j++)
            {
                for (int i = base.FirstDisplayedCell.RowIndex; i < base.Rows.Count; i++)
                {
                    // MergeRowHeaders returns the last row of the block, so after the loop's
                    // increment, scanning resumes at the first row below it.
                    i = this.MergeRowHeaders(i, j, isSelected, g, gridPen, brush);
                }
            }
        }

        /// <summary>
        /// 返回最后一个合并成一行的单元的行号
        /// </summary>
        private int MergeRowHeaders(int rowId, int columnIndex, bool isSelected, Graphics grap, Pen gridPen, SolidBrush brush)
        {
            DataGridViewRow curRow1 = base.Rows[rowId];
            DataGridViewRow row = base.Rows[rowId];
            row.Cells[columnIndex].ReadOnly = true;
            // Walks up from the row above rowId while values equal the current row's, then down
            // from the row below it; a null value in rowId ends both walks at once. Row 0 is never
            // compared. For example, rows 3 to 5 holding "East" with rowId 4 give startId 3 and
            // endId 5.
            int startId = rowId - 1;
            DataGridViewRow temprow;
            while (startId > 0)
            {
                temprow = base.Rows[startId];
                object obj1 = row.Cells[columnIndex].Value;
                object obj2 = temprow.Cells[columnIndex].Value;
                if ((obj1 == null) || !obj1.Equals(obj2))
                {
                    break;
                }
                startId--;
            }
            startId++;

            int endId = rowId + 1;
            DataGridViewRow temprow2;
            while (endId < base.Rows.Count)
            {
                temprow2 = base.Rows[endId];
                object obj1 = row.Cells[columnIndex].Value;
                object obj2 = temprow2.Cells[columnIndex].Value;
                if ((obj1 == null) || !obj1.Equals(obj2))
                {
                    break;
                }
                endId++;

            }
            endId--;
            // Only the visible part of a block is painted: its start is clipped to the first
            // scrolling row, and a block lying wholly above that row returns that row's index
            // instead of endId.
            if (startId < base.FirstDisplayedScrollingRowIndex)
            {
                startId = base.FirstDisplayedScrollingRowIndex;
            }

            if (endId < base.FirstDisplayedScrollingRowIndex)
            {
                return base.FirstDisplayedScrollingRowIndex;
            }

            int totalHeight = 0;
            int count = 0;
            for (int i = startId; i <= endId; i++)
            {
                // Sums displayed heights; GetCellDisplayRectangle gives an empty rectangle for a
                // cell that is not displayed, so such rows add zero.
                totalHeight = totalHeight + base.GetCellDisplayRectangle(columnIndex, i, false).Height;
                count++;
            }
            Rectangle cell1 = base.GetCellDisplayRectangle(columnIndex, startId, false);
            Rectangle rect = new Rectangle(cell1.X, cell1.Y - 1, cell1.Width, totalHeight);
            // A zero Y or X for the start cell, as in the empty rectangle of a cell that is not
            // displayed, skips drawing but still returns endId.
            if (cell1.Y == 0)
            {
                return endId;
            }
            if (cell1.X == 0)
            {
                return endId;
            }
            // The selection back color is used only when isSelected is true, and every caller here
            // passes false.
            Color color = !isSelected ? this.colors.ColumnHeaderNormalBackground.End : base.DefaultCellStyle.SelectionBackColor;
            SolidBrush selectionBackBrush = new SolidBrush(color);
            grap.FillRectangle(selectionBackBrush, rect);
            grap.DrawRectangle(gridPen, rect);
            string str = Convert.ToString(curRow1.Cells[columnIndex].Value);
            // Text starts 2 pixels in and a third of the block's height down; for example, a
            // 66-pixel block at Y 40 puts it at Y 62.
            PointF location = new PointF((float)(rect.X + 2), (float)(rect.Y + (rect.Height / 3)));
            this.DrawWrappedString(grap, base.DefaultCellStyle.Font, str, cell1.Width, brush, location);
            return endId;
        }

        private void DrawWrappedString(Graphics g, Font font, String str, int maxWidth, Brush brush, PointF position, int rightMargin = 2, int lineSpacing = 0)
        {
            // Draws str on one line at position. When it is wider than maxWidth, characters are
            // appended to a prefix until the prefix measures wider than maxWidth, the last
            // character is removed, and only that prefix is drawn.
            SizeF sizeAll = g.MeasureString(str, font);
            string finalstr = "";
            if (sizeAll.Width <= maxWidth)
            {
                g.DrawString(str, font, brush, position);
                return;
            }

            SizeF size;
            char c;
            foreach (char ch in str)
            {
                c = ch;
                size = g.MeasureString(finalstr, font);
                if (size.Width > maxWidth)
                {
                    finalstr = finalstr.Substring(0, finalstr.Length - 1);
                    break;
                }
                else
                {
                    finalstr += c.ToString();
                }
            }

            g.DrawString(finalstr, font, brush, position);
        }

        private void MergeColumnsAllCellsOnScroll(bool isSelected, Graphics g, Pen gridPen, SolidBrush brush)
        {
            // Does nothing once the first displayed row lies past the column-header rows;
            // otherwise each header row is merged from the first displayed column.
            if (base.FirstDisplayedCell.RowIndex > this.PivotColumnFieldsCount)
            {
                return;
            }
            for (int i = 0; i < this.PivotColumnFieldsCount; i++)
            {
                this.MergeColumnHeaders(base.FirstDisplayedCell.ColumnIndex, i, isSelected, g, gridPen, brush);
            }
        }

        // 从开始列，合并到结束列
        private void MergeColumnHeaders(int startColumnIndex, int rowIndex, bool isSelected, Graphics grap, Pen gridPen, SolidBrush brush)
        {
            // beginColumn and endColumn bound the current run of equal values: endColumn moves
            // with i, and beginColumn jumps past a run once it is drawn. For example, with values
            // A, A, B from column 2 in a five-column grid, column 2 extends the run, column 3
            // differs from its neighbour so columns 2 to 3 are drawn as one block, then column 4
            // is drawn alone.
            int beginColumn = startColumnIndex;
            int endColumn = startColumnIndex;
            int count = 1;
            DataGridViewRow row = base.Rows[rowIndex];

            for (int i = beginColumn; i < base.Columns.Count; i++)
            {
                // Stops when the row has fewer cells than the grid has columns.
                if (i >= row.Cells.Count)
                {
                    return;
                }

                DataGridViewCell cell = row.Cells[i];
                // Values are compared by their string forms, and the last column never has a next
                // one, so it always closes its run.
                bool isNext = base.Columns.Count > (i + 1) && cell.Value.ToString().Equals(row.Cells[i + 1].Value.ToString());
                if (cell.Displayed && (isNext != false))
                {
                    count++;
                }
                else
                {
                    this.MergeColumnCells(beginColumn, endColumn, rowIndex, false, grap, gridPen, brush);
                    beginColumn = i + 1;
                    count = 1;
                }
                // The first cell that is not displayed closes its run and ends the scan, so runs
                // further right are not drawn.
                if (!cell.Displayed)
                {
                    break;
                }
                endColumn++;
            }
        }

        private void MergeColumnCells(int ColumnId1, int ColumnId2, int Row, bool isSelected, Graphics grap, Pen gridPen, SolidBrush textbrush)
        {
            // The first rectangle is clipped to the visible area while the widths summed below are
            // not; the block is then moved 1 pixel left and made 1 pixel shorter.
            Rectangle rect1 = base.GetCellDisplayRectangle(ColumnId1, Row, true);
            Rectangle rect2 = base.GetCellDisplayRectangle(ColumnId2, Row, true);
            int width = 0;
            for (int i = ColumnId1; i <= ColumnId2; i++)
            {
                width = width + base.GetCellDisplayRectangle(i, Row, false).Width;
            }
            Rectangle rect = new Rectangle(rect1.X - 1, rect1.Y, width, rect1.Height - 1);
            // As with row headers, a zero Y or X for the first cell skips drawing.
            if (rect1.Y == 0)
            {
                return;
            }
            if (rect1.X == 0)
            {
                return;
            }
            grap.FillRectangle(new SolidBrush(isSelected ? this.colors.ColumnHeaderSelectedBackground.End : this.colors.ColumnHeaderNormalBackground.End), rect);
            grap.DrawRectangle(gridPen, rect);
            // The first cell of the run becomes read-only, and its trimmed value is the text drawn
            // for the whole block.
            base.Rows[Row].Cells[ColumnId1].ReadOnly = true;
            string title = base.Rows[Row].Cells[ColumnId1].Value.ToString().Trim();
            grap.DrawString(title, base.DefaultCellStyle.Font, textbrush, (rect.X + 2), (rect.Y + (rect.Height / 3)));

        }

        #region Component Designer generated code
        private IContainer components = null;
        #endregion

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only when called with disposing true and a
            // container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
