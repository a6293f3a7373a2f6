/*
 * Dialog for importing a CSV file through CsvImportManager. It adds a target table box, a header
 * checkbox and a one-character separator box to the shared options row. StartImport packs these
 * with the file, error limit and log path into CsvImportParameters.
 */
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using System.Windows.Forms;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Imports a CSV file into a table (by default the one named like the file) with
    /// CsvImportManager.
    /// </summary>
    public class CsvImportDialog : FileImportDialog
    {
        private readonly CheckBox headerCheck = new CheckBox { Text = "Header row", Checked = true, AutoSize = true };
        private readonly TextBox separatorText = new TextBox { Text = ",", Width = 25, MaxLength = 1 };

        public CsvImportDialog(DatabaseProvider databaseProvider, IMainService mainService, IMessageService ims)
            : base("Csv Import", "CSV File (*.csv)|*.csv|All files (*.*)|*.*", databaseProvider, ims)
        {
            AddTableOption("Table");
            optionsPanel.Controls.Add(headerCheck);
            optionsPanel.Controls.Add(separatorText);
            // Moving the checkbox to index 0 and the separator to index 1 puts them first in the
            // flow panel, ahead of the table label and box that AddTableOption placed at the
            // front, then the error limit and Import button.
            optionsPanel.Controls.SetChildIndex(headerCheck, 0);
            optionsPanel.Controls.SetChildIndex(separatorText, 1);
        }

        protected override BaseIEManager CreateManager()
        {
            return new CsvImportManager();
        }

        protected override void StartImport(BaseIEManager manager, string file, int errorLimit)
        {
            // An empty separator box falls back to a comma; MaxLength keeps a typed separator to
            // one character.
            var parameters = new CsvImportParameters
            {
                Files = new[] { file },
                Provider = provider,
                TableName = tableText.Text,
                hasHeaders = headerCheck.Checked,
                fieldSeperator = separatorText.Text.Length > 0 ? separatorText.Text[0] : ',',
                breakAfterError = errorLimit,
                logPath = LogFile("CsvImport")
            };
            ((CsvImportManager)manager).ImportData(parameters);
        }
    }
}
