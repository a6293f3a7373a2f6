/*
 * Defines a read-only grid column whose cells are built from CrossTableCell; one constructor also
 * keeps a pivot table definition in the public ptDef field.
 */
using Cymevio.Table.Core.Cross;
using System.Windows.Forms;
namespace Cymevio.Table.Core.Controls
{
    public class CrossTableColumn : DataGridViewColumn
    {
        public PivotTableDefinition ptDef;
        public CrossTableColumn()
        {
            this.CellTemplate = new CrossTableCell();
            this.ReadOnly = true;
        }

        public CrossTableColumn(PivotTableDefinition ptDef)
        {
            this.ptDef = ptDef;
            this.CellTemplate = new CrossTableCell();
            this.ReadOnly = true;
        }
    }
}
