/*
 * Collects the grid's header texts and cell values into one two-dimensional array, writes it in a
 * single range assignment to the first sheet of a new Excel workbook, and returns the Excel
 * application wrapped in a Worksheet.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Common.Office.Excel;

namespace Cymevio.Common.Office
{
    /// <summary>
    /// Writes the header and the rows of a grid to the first sheet of a new Excel workbook.
    /// </summary>
    public class DataGridViewExporter : AbstractDataGridViewExporter
    {
        private readonly DataGridView grid;
        private readonly bool visibleColumnsOnly;

        public DataGridViewExporter(DataGridView grid, bool visibleColumnsOnly)
        {
            this.grid = grid;
            this.visibleColumnsOnly = visibleColumnsOnly;
        }

        public override Worksheet ToExcel()
        {
            // Columns follow on-screen order (DisplayIndex); with visibleColumnsOnly false, hidden
            // columns are exported too.
            var columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible || !visibleColumnsOnly).OrderBy(c => c.DisplayIndex).ToList();
            var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            // Row 0 holds headers, hence rows.Count + 1; Math.Max keeps one column when none
            // qualify, e.g. 3 columns and 5 rows give 6 by 3.
            var values = new object[rows.Count + 1, Math.Max(1, columns.Count)];
            for (int c = 0; c < columns.Count; c++)
            {
                values[0, c] = columns[c].HeaderText;
                for (int r = 0; r < rows.Count; r++)
                    values[r + 1, c] = rows[r].Cells[columns[c].Index].Value;
            }

            dynamic app = Activator.CreateInstance(ExcelType);
            dynamic sheet = app.Workbooks.Add().Worksheets[1];
            // Excel cells count from 1, so array element [0,0] lands in A1.
            sheet.Range(sheet.Cells[1, 1], sheet.Cells[rows.Count + 1, Math.Max(1, columns.Count)]).Value2 = values;
            return new Worksheet(app);
        }
    }
}
