/*
 * Draws merged header areas over a pivot table grid: the top PivotColumnFieldsCount rows act as
 * column headers and the leftmost PivotRowFieldsCount columns act as row headers. After each row
 * is painted, each run of adjacent equal values in those areas is painted over as one filled,
 * bordered rectangle that shows the value's text. Scrolling repeats the same merges for the
 * visible region on a Graphics from CreateGraphics. The pen, brush and color table that all of
 * this drawing uses are created in the first row prepaint, so merge drawing depends on a row
 * having been prepainted first.
 */
using System.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cymevio.Table.Core.Cross;
using System.Linq;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Business.Framework;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.Controls;

namespace Cymevio.Table.Core.Controls
{
    public class CrossDataGridView : DataGridViewX
    {
        /// <summary>
        /// Both counts start at -1, which makes OnRowPostPaint skip all merging until a caller sets
        /// them.
        /// </summary>
        int pivotColumnFieldsCOunt = -1;
        int pivotRowFieldsCOunt = -1;

        SizeF size = new SizeF(10, 13);

        public CrossDataGridView()
        {
      
        }
        const int width = 12;
        readonly bool isSelected;
        PivotTableDefinition _PivotTableDefinition;
        IContainer components;
        public PivotTableDefinition PivotTableDefinition
        {
            get
            {
                return _PivotTableDefinition;
            }
            set
            {
                _PivotTableDefinition = value;
                // Setting the definition also applies its data field's default style to every row.
                this.RowsDefaultCellStyle = _PivotTableDefinition.DataField.DefaultStyle;             
            }
        }
        public int PivotRowFieldsCount
        {
            get
            {
                return pivotRowFieldsCOunt;
            }
            set
            {
                pivotRowFieldsCOunt = value;
            }
        }
        public int PivotColumnFieldsCount
        {
            get
            {
                return pivotColumnFieldsCOunt;
            }
            set
            {
                pivotColumnFieldsCOunt = value;
            }

        }
        SolidBrush brush;
        Office2007DataGridViewColorTable colors;
        Pen gridPen;
        bool isLoad = false;
        /// <summary>
        /// Builds the shared drawing objects once; isLoad keeps later rows from creating a new pen
        /// and brush each time.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            if (!isLoad)
            {
                colors = this.GetColorTable();
                gridPen = new Pen(colors.ColumnHeaderNormalBorder);
                // isSelected is readonly and the constructor leaves it false, so the text brush
                // takes DefaultCellStyle.ForeColor.
                brush = new SolidBrush(isSelected ? this.DefaultCellStyle.SelectionForeColor : this.DefaultCellStyle.ForeColor);
                isLoad = true;
            }
          
        }
        protected override void OnScroll(ScrollEventArgs e)
        {
            // Redraws the merged areas before the base scroll handling, on a short-lived Graphics
            // that is disposed at the end of the block.
            using (Graphics grp = this.CreateGraphics())
            {
                this.MergeRowHeadersOnScroll(false, grp, gridPen, brush);
                this.MergeColumnsAllCellsOnScroll(false, grp, gridPen, brush);
            }
            base.OnScroll(e);
        }
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            // Only the header rows, indexes 0 to pivotColumnFieldsCount-1, get horizontal merging,
            // and it starts at column pivotRowFieldsCount so that the row-header columns are left
            // to vertical merging.
            if (e.RowIndex <= pivotColumnFieldsCOunt-1)
            {
                this.MergeColumnHeaders(pivotRowFieldsCOunt, e.RowIndex, false, e.Graphics, gridPen, brush);
            }
            for (int c = 0; c < this.pivotRowFieldsCOunt; c++)
            {
                this.MergeRowHeaders(e.RowIndex, c, false, e.Graphics, gridPen, brush);
            }
            base.OnRowPostPaint(e);
        }
        private void MergeRowHeadersOnScroll(bool isSelected, Graphics g, Pen gridPen, SolidBrush brush)
        {
            // If the first visible column lies past the row-header columns, none of them is on
            // screen and nothing is redrawn.
            if (this.FirstDisplayedCell.ColumnIndex > this.pivotRowFieldsCOunt) return;
            for (int j = 0; j < this.pivotRowFieldsCOunt; j++)
            {
                for (int i = this.FirstDisplayedCell.RowIndex; i < this.Rows.Count; i++)
                {
                    // MergeRowHeaders returns the last row of the run it handled, so after the
                    // loop's increment the scan resumes on the next unmerged row and each run is
                    // drawn once.
                    i = (MergeRowHeaders(i, j, isSelected, g, gridPen, brush));
                }
            }
        }
        /// <summary>
        /// Finds the run of rows around rowId whose cell in columnIndex equals its own, paints the
        /// visible part of that run as one cell, and returns the run's last row. For example, with
        /// "A" in rows 1 to 3 and "B" in row 4, rowId 2 scans up to row 1 and down to row 3, draws
        /// rows 1..3 as one rectangle and returns 3.
        /// </summary>
        private int MergeRowHeaders(int rowId, int columnIndex, bool isSelected, Graphics grap, Pen gridPen, SolidBrush brush)
        {
            //  all the cells that have the same value for the current column will be merged together.
            DataGridViewRow currRow = this.Rows[rowId];
            DataGridViewRow prevRow = this.Rows[rowId];
            DataGridViewRow nextRow = this.Rows[rowId];

            currRow.Cells[columnIndex].ReadOnly = true;
            //First
            int index = rowId - 1;
            // The upward scan compares rows down to row 1 and stops at the first differing value;
            // a null current value ends both scans at once, so rowId then stands alone.
            while (index > 0)
            {
                prevRow = this.Rows[index];
                var curr = currRow.Cells[columnIndex].Value;
                var prev = prevRow.Cells[columnIndex].Value;

                if (curr == null || !(curr.Equals(prev)))
                {
                    break;
                }
                --index;
            }
            // Both scans stop one row past the run's edge, so each is stepped back by one.
            index++;
            //Last
            int lastRowIndex = rowId + 1;
            while (lastRowIndex < this.Rows.Count)
            {
                nextRow = this.Rows[lastRowIndex];
                var curr = currRow.Cells[columnIndex].Value;
                var next = nextRow.Cells[columnIndex].Value;

                if (curr == null || !(curr.Equals(next)))
                {
                    break;
                }
                ++lastRowIndex;
            }
            lastRowIndex--;

            // The run is clipped to the first scrolled row; a run lying wholly above that row
            // draws nothing and returns that row's index for the caller to continue from.
            if (index < this.FirstDisplayedScrollingRowIndex)
                index = this.FirstDisplayedScrollingRowIndex;

            if (lastRowIndex < this.FirstDisplayedScrollingRowIndex)
                return this.FirstDisplayedScrollingRowIndex;

            // ready to merge cells index .. lastRowIndex

            int height = 0;
            int rowSpan = 0;
            for (int i = index; i <= lastRowIndex; i++)
            {
                // Rows outside the display give an empty rectangle, so only visible rows add to
                // the merged height.
                height += (this.GetCellDisplayRectangle(columnIndex, i, false)).Height;
                rowSpan++;
            }

            Rectangle start = this.GetCellDisplayRectangle(columnIndex, index, false);
            Rectangle rect = new Rectangle(start.X, start.Y - 1, start.Width, height);
            // An empty start rectangle means the cell is not displayed, so the run is not drawn
            // but is still reported as handled.
            if (start.Y == 0) return lastRowIndex;
            if (start.X == 0) return lastRowIndex;
            SolidBrush backBrush = new SolidBrush(isSelected ? DefaultCellStyle.SelectionBackColor : colors.ColumnHeaderNormalBackground.End);
            grap.FillRectangle(backBrush, rect);
            grap.DrawRectangle(gridPen, rect);
            string str = Convert.ToString(currRow.Cells[columnIndex].Value);

            // The text sits a third of the way down the merged rectangle, not centered in it.
            PointF position = new PointF(rect.X+2, rect.Y + rect.Height/3);
            DrawWrappedString(grap, DefaultCellStyle.Font, str, start.Width, brush, position);

            return lastRowIndex;
        }
        /// <summary>
        /// Draws the text on one line, cut to fit maxWidth: characters are added until the
        /// accumulated string measures wider than maxWidth, and then its last character is dropped.
        /// Text that already fits is drawn unchanged.
        /// </summary>
        private void DrawWrappedString(Graphics g, Font font, string str, int maxWidth, Brush brush, PointF position, int rightMargin =2, int lineSpacing = 0)
        {
            SizeF size = g.MeasureString(str, font);

            string printStr = "";
            if (size.Width <= maxWidth)
            {
                g.DrawString(str, font, brush, position);
                return;
            }

            string str1 = str;

            for (int i = 0; i < str1.Length; i++)
            {
                char c = str1[i];
                if (g.MeasureString(printStr, font).Width > maxWidth)
                {
                    printStr = printStr.Substring(0, printStr.Length - 1);
                    break;
                }
                printStr += c;

            }
            g.DrawString(printStr, font, brush, position);
        }
        private void MergeColumnsAllCellsOnScroll(bool isSelected, Graphics g, Pen gridPen, SolidBrush brush)
        {
            // Header rows that have scrolled out of view need no redraw.
            if (this.FirstDisplayedCell.RowIndex > this.pivotColumnFieldsCOunt) return;
            for (int i = 0; i < this.pivotColumnFieldsCOunt; i++)
            {
                this.MergeColumnHeaders(this.FirstDisplayedCell.ColumnIndex, i, isSelected, g, gridPen, brush);
            }
        }
        /// <summary>
        /// Walks one header row to the right from startColumnIndex, growing a run while each cell's
        /// text equals the next cell's, and draws each finished run through MergeColumnCells. With
        /// X, X, Y from column 2, columns 2..3 are drawn together and column 4 alone. The walk
        /// stops at the first cell that is not displayed, after drawing the run that ends there.
        /// </summary>
        private void MergeColumnHeaders(int startColumnIndex, int rowIndex, bool isSelected, Graphics grap, Pen gridPen, SolidBrush brush)
        {
            int a = startColumnIndex;
            int i = startColumnIndex;

            int mergeCellWidth = 1;
            /*
             * Search for nearest equal Cell
             * if text is not equal merge all visible Cells between a and value.
             */
            DataGridViewRow tableHeaderRow = this.Rows[rowIndex];
            for (int c = a; c < this.Columns.Count; c++)
            {
                if (c >= tableHeaderRow.Cells.Count) break;
                var item = tableHeaderRow.Cells[c];
                // The last column has no neighbour, so it always closes its run.
                bool flag = this.Columns.Count > c + 1 ? item.Value.ToString().Equals(tableHeaderRow.Cells[c + 1].Value.ToString()) : false;
                if (item.Displayed & flag)
                {
                    mergeCellWidth++;
                }
                else
                {
                    this.MergeColumnCells(a, i, rowIndex, false, grap, gridPen, brush);
                    // a marks where the next run starts, while i tracks the current run's end.
                    a = c+1;
                    mergeCellWidth = 1;
                }
                if (!item.Displayed) break;
                i++;
            }
        }
        /// <summary>
        /// Paints one merged header cell spanning ColumnId1..ColumnId2 in Row; the width sums each
        /// column's displayed width, so hidden columns add nothing to it.
        /// </summary>
        private void MergeColumnCells(int ColumnId1, int ColumnId2,int Row, bool isSelected, Graphics grap, Pen gridPen, SolidBrush textbrush)
        {
            
            Rectangle start = this.GetCellDisplayRectangle(ColumnId1, Row, true);
            Rectangle end = this.GetCellDisplayRectangle(ColumnId2, Row, true);
            int width = 0;
            for (int c = ColumnId1; c <= ColumnId2; c++)
            {
                width += this.GetCellDisplayRectangle(c, Row, false).Width;
            }
            Rectangle rect = new Rectangle(start.X - 1, start.Y , width, start.Height-1);
            // A start cell that is not displayed yields an empty rectangle, so nothing is drawn.
            if (start.Y == 0) return;
            if (start.X == 0) return;
            grap.FillRectangle(new SolidBrush(isSelected ? this.colors.ColumnHeaderSelectedBackground.End : this.colors.ColumnHeaderNormalBackground.End), rect);
            grap.DrawRectangle(gridPen, rect);

            Rows[Row].Cells[ColumnId1].ReadOnly = true;
            // The merged cell shows the text of the run's first cell, trimmed.
            string text = Rows[Row].Cells[ColumnId1].Value.ToString().Trim();
            grap.DrawString(text, DefaultCellStyle.Font, textbrush, (rect.X + 2), (rect.Y + rect.Height/3));
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
