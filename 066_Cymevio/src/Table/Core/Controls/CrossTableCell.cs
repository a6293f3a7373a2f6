/*
 * Paints a cross-table cell, colouring it by matching conditions from the owning column's
 * definition, reformatting its text and drawing any condition icon over it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Cymevio.Common.Object;
using Cymevio.Common.Utility;
using Cymevio.Common.Framework;
using Cymevio.Table.Core.Cross;

namespace Cymevio.Table.Core.Controls
{
  /// <summary>
  /// This table viewer table cell
  /// </summary>
  public class CrossTableCell : DataGridViewTextBoxCell
  {
    protected override void Paint(Graphics graphics,
    Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
    DataGridViewElementStates cellState, object value,
    object formattedValue, string errorText,
    DataGridViewCellStyle cellStyle,
    DataGridViewAdvancedBorderStyle advancedBorderStyle,
    DataGridViewPaintParts paintParts) 
    {
      // Throws if the owning column is not a CrossTableColumn.
      CrossTableColumn ctc = (CrossTableColumn) this.OwningColumn;

      decimal val = 0;
      bool IsNull = false;

      if (Convert.IsDBNull(value)) {
        val = 0;
        IsNull = true;
      } else {
        // Expects a string; unparsable text leaves val at 0, which the conditions then test.
        decimal.TryParse((string) value, out val);
      }

      DataFieldCondition condition = null;

      if (!IsNull && ctc.ptDef.Conditions.Count > 0) {
        // Each match overwrites the colours, so the last matching condition sets both style and
        // icon.
        foreach (DataFieldCondition dfc in ctc.ptDef.Conditions) {
          if (dfc.IsTrue(val)) {
            condition = dfc;
            cellStyle.BackColor = dfc.BackColor;
            cellStyle.ForeColor = dfc.ForeColor;
          }
        }
      }

      if (ctc.ptDef.DataField.Format != string.Empty && value != DBNull.Value) {
        formattedValue = String.Format(ctc.ptDef.DataField.Format, value);
      }

      base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                  cellState, value, formattedValue, errorText,
                  cellStyle, advancedBorderStyle, paintParts);

      // Drawn after base.Paint so the icon lies on top; a 16-pixel icon in a cell at X 10 with
      // width 100 starts at x 94.
      if (condition != null && condition.Image != null) {
        int x = cellBounds.X + cellBounds.Width - condition.Image.Width;
        graphics.DrawImage(condition.Image, x, cellBounds.Y);
      }
    }
  }
}
