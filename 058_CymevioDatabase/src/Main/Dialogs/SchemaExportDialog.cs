/*
 * Lets the user choose a target file and exports the schema of one database to it through
 * SchemaExportManager. The constructor stores the provider, message service and database name in
 * fields that the export handler reads later. The static Show method runs the dialog modally and
 * disposes it when it closes.
 */
using System;
using System.Windows.Forms;

namespace Cymevio.Database.Main.Dialogs {
    public partial class SchemaExportDialog : Form {
        /// <summary>
        /// The title gets ":" plus the database name, and the path box starts with the name
        /// FileUtility builds from the database name and ".xsd".
        /// </summary>
        public SchemaExportDialog(Cymevio.Database.Provider.DatabaseProvider provider, Cymevio.Common.Framework.Services.IMessageService ims, string dbName) {
            InitializeComponent();
            this.ims = ims;
            this.Text = this.Text + ":" + dbName;
            this.provider = provider;
            this.dbName = dbName;
            fileName = Cymevio.Common.IO.FileUtility.GetDesktopFileName(dbName, ".xsd");
            tbFileName.Text = fileName;
        }

        public static void Show(Cymevio.Database.Provider.DatabaseProvider provider, Cymevio.Common.Framework.Services.IMessageService ims, string dbName) {
            using (SchemaExportDialog dialog = new SchemaExportDialog(provider, ims, dbName)) {
                dialog.ShowDialog();
            }
        }

        private void btnExport_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                // The path is read at click time, so both typed edits and browse results count; an
                // empty box returns without exporting or showing a message.
                fileName = tbFileName.Text;
                if (fileName == string.Empty) {
                    return;
                }
                Cymevio.Database.Logic.Export.Schema.SchemaExportManager manager = new Cymevio.Database.Logic.Export.Schema.SchemaExportManager();
                manager.ExportSchema(provider, dbName, fileName);
                ims.ShowInfoDialog("The database schema successfully exported.");
            } catch (Exception ex) {
                ims.ShowErrorDialog(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btnBrowseFile_Click(object sender, EventArgs e) {
            string selectedFile = Cymevio.Common.Gui.GuiUtil.SaveFile(this, ".xsd", "Schema (*.xsd)|*.xsd");
            tbFileName.Text = selectedFile;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void DataExportDialog_FormClosing(object sender, FormClosingEventArgs e) {
        }
    }
}
