/*
 * Collects the settings for copying one table (new name, structure only or structure with data,
 * and a SQL WHERE condition) and passes them to TableManager.CopyTable.
 */
using System;
using System.Windows.Forms;

namespace Cymevio.Database.Main.Dialogs {
    public partial class TableCopyDialog : Form {
        private Cymevio.Database.Provider.Data.Database.TableData tableData;
        private Cymevio.Database.Core.Database.Table.TableManager tableManager;
        private Cymevio.Common.Framework.Services.IMessageService ims;

        public TableCopyDialog(Cymevio.Database.Provider.Data.Database.TableData tableData, Cymevio.Database.Core.Database.Table.TableManager tableManager, Cymevio.Common.Framework.Services.IMessageService ims) {
            InitializeComponent();
            this.tableData = tableData;
            this.tableManager = tableManager;
            this.ims = ims;
            IntiData(tableData);
        }

        /// <summary>
        /// The default name prefixes the source name, so "orders" becomes "copyof_orders"; checking
        /// structure-only raises its CheckedChanged handler, which disables the WHERE box.
        /// </summary>
        private void IntiData(Cymevio.Database.Provider.Data.Database.TableData tableData) {
            tbNewTableName.Text = "copyof_" + tableData.Name;
            radbtnStructure.Checked = true;
        }

        private void btnOk_Click(object sender, EventArgs e) {
            Cymevio.Database.Core.Table.CopyTableSettings settings = new Cymevio.Database.Core.Table.CopyTableSettings();
            settings.copyOnlyStructure = radbtnStructure.Checked;
            settings.copyStructureAndData = radbtnStructureData.Checked;
            settings.newTableName = tbNewTableName.Text;
            if (radbtnStructureData.Enabled) {
                settings.whereCondition = tbWhereCondition.Text;
            }
            // The dialog closes only when CopyTable returns true; otherwise it stays open with the
            // entered values so they can be changed and tried again.
            bool copied = tableManager.CopyTable(tableData, settings);
            if (copied) {
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Each handler sets the WHERE box state on any change of its button without reading
        /// Checked.
        /// </summary>
        private void radbtnSutData_CheckedChanged(object sender, EventArgs e) {
            tbWhereCondition.Enabled = true;
        }

        private void radbtnStructure_CheckedChanged(object sender, EventArgs e) {
            tbWhereCondition.Enabled = false;
        }
    }
}
