/*
 * Grid cell that paints a pivot data value with conditional colors, an optional condition image
 * and the data field's format string. Its owning column must be a PivotTableColumn, whose ptDef
 * supplies the conditions and the format.
 */
using System;
using System.Windows.Forms;
using Cymevio.Business.Table.Controls;
using Pivot = Cymevio.Table.Core.Cross;


namespace Cymevio.Business.Table.Controls
{
    public class PivotTableCell : DataGridViewTextBoxCell
    {
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, 
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, 
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            PivotTableColumn col = (PivotTableColumn)this.OwningColumn;
            decimal newvalue = 0;
            bool empty = false;
            // A DBNull value counts as empty, so no condition is tested and no format is applied.
            // Other values must be strings; text that does not parse leaves newvalue at 0, so
            // conditions are tested against 0.
            if (Convert.IsDBNull(value))
            {
                newvalue = 0;
                empty = true;
            }
            else
                Decimal.TryParse((string)value,out newvalue);

            Pivot.DataFieldCondition cond = null;
            if (!empty && col.ptDef.Conditions.Count > 0)
            {
                // Every condition is tested in order and each match overwrites the colors, so the
                // last matching condition sets the colors and the image.
                foreach (Pivot.DataFieldCondition c in col.ptDef.Conditions)
                {
                    if (c.IsTrue(newvalue))
                    {
                        cond = c;
                        cellStyle.BackColor = c.BackColor;
                        cellStyle.ForeColor = c.ForeColor;
                    }
                }
            }
            
            // format data 
            if ((col.ptDef.DataField.Format != string.Empty) && (value != DBNull.Value))
            {
               // The format receives the parsed decimal when the text parses and the raw string
               // otherwise; for example, "{0:N2}" turns "1234.5" into "1,234.50" under an English
               // culture.
               formattedValue = String.Format(col.ptDef.DataField.Format, Decimal.TryParse((string)value, out newvalue) ? (object)newvalue : value);
            }
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue,
                                            errorText, cellStyle,
                                            advancedBorderStyle, paintParts);            
            // draw image
            if (cond != null)
            {
                if (cond.Image != null)
                {
                    // The image is drawn after base.Paint, so it sits over the text, flush with
                    // the cell's right edge and top; for example, a 16-pixel image in a cell at X
                    // 100 with width 80 starts at X 164.
                    int p = cellBounds.X + cellBounds.Width - cond.Image.Width;
                    graphics.DrawImage(cond.Image, p, cellBounds.Y);
                }
            }
        }

    }
}
