/*
 * Edits the settings of a data export. Init loads a DataExportOptions into the controls and fills
 * the format list. After that, each control's change handler writes its value straight back into
 * that same options object. Choosing a format sets ExportType; in single-file mode it also
 * rewrites filePath with the format's extension and passes the path to the owning dialog. Each
 * format entry is a two-element array holding the export type and the extension, and the combo box
 * displays it by the type's name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Export
{
    /// <summary>
    /// Format and text options of a data export. It edits the DataExportOptions handed to Init in
    /// place; the owning dialog reads them back when it starts the export.
    /// </summary>
    public class DataExportControl : UserControl
    {
        // Format and file extension. Data trees (no "all options") get the formats their export
        // manager writes itself; tables the ones of the export engines and the report engine.
        static readonly object[][] TreeFormats =
        {
            new object[] { DataExportType.JSON, ".json" }, new object[] { DataExportType.CSV, ".csv" },
            new object[] { DataExportType.XML, ".xml" }, new object[] { DataExportType.HTML, ".html" },
        };
        /// <summary>
        /// Several types share an extension (both XML variants map to .xml), so the extension alone
        /// does not identify the format.
        /// </summary>
        static readonly object[][] TableFormats =
        {
            new object[] { DataExportType.CSV, ".csv" }, new object[] { DataExportType.XML, ".xml" },
            new object[] { DataExportType.XML2, ".xml" }, new object[] { DataExportType.XSD, ".xsd" },
            new object[] { DataExportType.HTML, ".html" }, new object[] { DataExportType.MSExcel, ".xlsx" },
            new object[] { DataExportType.MSExcel2003, ".xls" }, new object[] { DataExportType.MSExcelXml, ".xls" },
            new object[] { DataExportType.MSWord, ".docx" }, new object[] { DataExportType.MSPowerPoint, ".pptx" },
            new object[] { DataExportType.PDF, ".pdf" }, new object[] { DataExportType.XPS, ".xps" },
            new object[] { DataExportType.RTF, ".rtf" }, new object[] { DataExportType.OOWriter, ".odt" },
            new object[] { DataExportType.OOCalc, ".ods" }, new object[] { DataExportType.dBase, ".dbf" },
            new object[] { DataExportType.PNG, ".png" },
        };

        private readonly ComboBox cbFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly TextBox tbSeperator = new TextBox { Width = 40 };
        private readonly TextBox tbEncloser = new TextBox { Width = 40 };
        private readonly TextBox tbNull = new TextBox { Width = 80 };
        private readonly CheckBox cbHeader = new CheckBox { Text = "Write column names", AutoSize = true };
        private readonly CheckBox cbSingleFile = new CheckBox { Text = "Export into a single file", AutoSize = true };
        private readonly CheckBox cbOpen = new CheckBox { Text = "Open the file after export", AutoSize = true };
        /// <summary>
        /// Replaced by the object passed to Init; until then the handlers write into this default.
        /// </summary>
        private DataExportOptions options = new DataExportOptions();

        /// <summary>The dialog whose path follows the chosen format.</summary>
        public DataExportDialog multipleExportDialog;
        /// <summary>
        /// The target path set by the owner; UpdatePath rewrites it only when it is non-empty and
        /// not an existing directory.
        /// </summary>
        public string filePath = string.Empty;

        public DataExportControl()
        {
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            AddRow(grid, "Format:", cbFormat);
            AddRow(grid, "Separator:", tbSeperator);
            AddRow(grid, "Encloser:", tbEncloser);
            AddRow(grid, "NULL value:", tbNull);
            AddRow(grid, "", cbHeader);
            AddRow(grid, "", cbSingleFile);
            AddRow(grid, "", cbOpen);
            Controls.Add(grid);

            // Shows each entry by its export type name, since the items are arrays rather than
            // enum values.
            cbFormat.Format += (s, e) => e.Value = ((object[])e.ListItem)[0].ToString();
            cbFormat.SelectedIndexChanged += (s, e) => FormatChanged();
            // The box shows a tab as the two characters \t, and this handler turns them back into
            // a real tab. Init does the reverse, so a tab separator round-trips.
            tbSeperator.TextChanged += (s, e) => options.Seperator = tbSeperator.Text.Replace("\\t", "\t");
            tbEncloser.TextChanged += (s, e) => options.Encloser = tbEncloser.Text;
            tbNull.TextChanged += (s, e) => options.NullValue = tbNull.Text;
            cbHeader.CheckedChanged += (s, e) => options.WriteHeader = cbHeader.Checked;
            cbOpen.CheckedChanged += (s, e) => options.OpenFileAfterExport = cbOpen.Checked;
            // Switching single-file mode on re-applies the current format's extension to the path.
            cbSingleFile.CheckedChanged += (s, e) => { options.ExportToSingleFile = cbSingleFile.Checked; UpdatePath(); };
        }

        static void AddRow(TableLayoutPanel grid, string label, Control control)
        {
            grid.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            grid.Controls.Add(control);
        }

        public void Init(DatabaseProvider provider, DataExportOptions exportOptions, bool allowAllOptions, bool openFileOnExport)
        {
            // A null options object is replaced with defaults, so the handlers always have a
            // target.
            options = exportOptions ?? new DataExportOptions();
            cbFormat.Items.Clear();
            cbFormat.Items.AddRange(allowAllOptions ? TableFormats : TreeFormats);
            // Each assignment below fires its control's change handler whenever the value differs,
            // writing the same value back into options.
            tbSeperator.Text = options.Seperator.Replace("\t", "\\t");
            tbEncloser.Text = options.Encloser;
            tbNull.Text = options.NullValue;
            cbHeader.Checked = options.WriteHeader;
            cbSingleFile.Checked = options.ExportToSingleFile;
            // When openFileOnExport is set but the options say otherwise, the CheckedChanged
            // handler writes true into the options as well.
            cbOpen.Checked = openFileOnExport || options.OpenFileAfterExport;
            // Runs last, so the format change, which may update the path, sees the single-file
            // flag already loaded.
            InitExportType(options.ExportType);
        }

        /// <summary>
        /// Selects a format; one the list lacks (Custom for data trees) selects the first.
        /// </summary>
        public void InitExportType(DataExportType exportType)
        {
            int index = 0;
            for (int i = 0; i < cbFormat.Items.Count; i++)
                if ((DataExportType)((object[])cbFormat.Items[i])[0] == exportType)
                    index = i;
            // With an empty list nothing is selected, and the options keep their export type.
            if (cbFormat.Items.Count > 0)
                cbFormat.SelectedIndex = index;
        }

        void FormatChanged()
        {
            // The selected entry's first element is the export type; it becomes the options' type
            // before the path is adjusted.
            var type = (DataExportType)((object[])cbFormat.SelectedItem)[0];
            options.ExportType = type;
            UpdatePath();
        }

        // In single-file mode the target file takes the format's extension.
        void UpdatePath()
        {
            // Leaves the path alone outside single-file mode, before a format is chosen, when
            // there is no path, or when the path is an existing folder.
            if (!options.ExportToSingleFile || cbFormat.SelectedItem == null || string.IsNullOrEmpty(filePath)
                || Directory.Exists(filePath))
                return;
            // For example, report.csv with PDF selected becomes report.pdf, and the owning dialog
            // is told the new name.
            filePath = Path.ChangeExtension(filePath, (string)((object[])cbFormat.SelectedItem)[1]);
            if (multipleExportDialog != null)
                multipleExportDialog.UpdateFileName(filePath);
        }
    }
}
