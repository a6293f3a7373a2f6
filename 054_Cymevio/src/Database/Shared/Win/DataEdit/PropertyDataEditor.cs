/*
 * Shows the columns of one DataRow in a property grid by wrapping the row in a
 * DynamicDataRowObject and making that the grid's selected object.
 */
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Shared.Win.DataEdit
{
    public partial class PropertyDataEditor : UserControl
    {
        #region CTOR

        public PropertyDataEditor()
        {
            InitializeComponent();
        }

        #endregion CTOR

        #region Methods

        public void BindData(DataRow row)
        {
            advPropertyGrid1.SelectedObject = new DynamicDataRowObject(row);
        }
        #endregion Methods
    }
}
