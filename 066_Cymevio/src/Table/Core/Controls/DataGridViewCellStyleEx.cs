/*
 * A DataGridViewCellStyle subclass whose only member calls the base constructor.
 */
using System.Windows.Forms;
namespace Cymevio.Table.Core.Controls
{
    public class DataGridViewCellStyleEx : DataGridViewCellStyle
    {
        public DataGridViewCellStyleEx() : base()
        {
        }
    }
}
