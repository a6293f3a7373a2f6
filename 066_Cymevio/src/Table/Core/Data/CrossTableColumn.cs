/*
 * Read-only grid column whose cell template is always a CrossTableCell, optionally carrying a
 * PivotTableDefinition in a public field.
 */
using System.Windows.Forms;

namespace Cymevio.Table.Core.Data
{
    public class CrossTableColumn : DataGridViewColumn
    {
        public PivotTableDefinition ptDef;

        public CrossTableColumn() : base()
        {
            CellTemplate = new Controls.CrossTableCell();
            this.ReadOnly = true;
        }

        public CrossTableColumn(PivotTableDefinition ptDef) : base()
        {
            this.ptDef = ptDef;
            CellTemplate = new Controls.CrossTableCell();
            this.ReadOnly = true;
        }
    }
}
