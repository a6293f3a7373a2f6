using System.Windows.Forms;
using Cymevio.Table.Core.Cross;

namespace Cymevio.Business.Table.Controls
{
    /// <summary>
    /// Read-only pivot grid column whose PivotTableCells read the conditions and format of its definition.
    /// </summary>
    public class PivotTableColumn : DataGridViewColumn
    {
        public PivotTableDefinition ptDef;

        public PivotTableColumn(PivotTableDefinition ptDef)
        {
            this.ptDef = ptDef;
            CellTemplate = new PivotTableCell();
            ReadOnly = true;
        }
    }
}
