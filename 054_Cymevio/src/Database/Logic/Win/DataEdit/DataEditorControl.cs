/*
 * Builds a one-record edit form at run time from a DataTable. Each column gets a label and an
 * editor control chosen by its data type, and all editors bind through one BindingSource. Init
 * stores the message service, table metadata and provider, lays out the grid, and adds a blank row
 * if the table is empty. Format and Parse handlers move values between the row and the date and
 * time pickers, mapping an unchecked picker to DBNull. Saving commits pending edits and passes the
 * whole DataTable to the DbTable's SaveTable, asking the user first unless forced. Position
 * changes are tracked in currentPosition and lastPosition, and navigateShield stops calls made
 * during a position sync from starting another.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Common.SystemX;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Objects;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.Editors;
using Cymevio.Database.Shared;

namespace Cymevio.Database.Logic.Win.DataEdit {
    public partial class DataEditorControl : UserControl {
        /// <summary>
        /// Bold label font shared by all instances; date, MySqlDateTime and TimeSpan labels use
        /// fontDateTime and dateTimeColor instead.
        /// </summary>
        static readonly Font font = new Font("Arial", 8.25f, FontStyle.Bold);
        static readonly Font fontDateTime = new Font("Times New Roman", 8.25f, FontStyle.Bold);
        static readonly Color dateTimeColor = System.Drawing.Color.Black;

        /// <summary>
        /// Every editor control binds to this source, and its Position picks the row the form
        /// shows. The constructor attaches it to the navigator so the navigator buttons move this
        /// Position.
        /// </summary>
        readonly BindingSource bindingSource = new BindingSource();

        /// <summary>
        /// Host editor, assigned from outside. Data_RowChanged, SaveChanges and NavigateToPosition
        /// all dereference it, so it must be set before rows are edited, saved or navigated.
        /// </summary>
        public Cymevio.Database.Shared.Win.Editor.AdvancedDataEditor EditorControl;

        /// <summary>
        /// Used for the save question and for error dialogs. It is assigned only in Init, so saving
        /// or parsing numbers before Init would dereference null.
        /// </summary>
        IMessageService ims;

        /// <summary>
        /// The table being edited. Editors, save and delete index its Rows directly with
        /// bindingSource.Position, so each binding position is treated as a row index.
        /// </summary>
        DataTable dataTable;
        
        /// <summary>
        /// Column metadata used for default values in the number and date bindings and in
        /// AddNewRow; it also performs SaveTable.
        /// </summary>
        DbTable dbTable;
        
        /// <summary>
        /// Converts picker values for columns whose runtime type name is MySqlDateTime.
        /// </summary>
        DatabaseProvider dataProvider;
        /// <summary>
        /// Starts at 20, but InitLayoutPanel replaces it with the column count, so it holds the
        /// number of field rows in the grid.
        /// </summary>
        int numberOfItemsOnePage = 20;
        int pageCounter;
        /// <summary>
        /// Column whose Edit button was clicked last. The image, text and file editors read and
        /// write this column of the current row.
        /// </summary>
        string columnName = string.Empty;
        /// <summary>
        /// Set by CurrentItemChanged outside Init and cleared after a successful SaveTable.
        /// </summary>
        bool dataHasChanged = false;

        /// <summary>
        /// Previous and current binding positions, kept by bindingSource_PositionChanged.
        /// SaveLastChanges saves the row at lastPosition.
        /// </summary>
        public int lastPosition = 0;
        public int currentPosition = 0;

        /// <summary>
        /// Lets DisposeControl dispose the binding source only once.
        /// </summary>
        bool isDisposed;

        /// <summary>
        /// Handles KeyDown for the control and its panel. Return goes to btnClose_Click, and Ctrl+S
        /// saves the current row without asking. KeyData must equal Control plus S exactly, so
        /// Ctrl+Shift+S does not match.
        /// </summary>
        void DataEditorForm_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return) {
                btnClose_Click(sender, e);
            } else if (e.KeyData == (Keys.S | Keys.Control)) {
                SaveCurrentChanges(true);
            }
        }

        /// <summary>
        /// The designer controls must exist before the navigator can be linked to bindingSource and
        /// the handlers subscribed.
        /// </summary>
        public DataEditorControl() {
            InitializeComponent();
            bindingNavigator.BindingSource = bindingSource;
            bindingSource.DataError += new BindingManagerDataErrorEventHandler(bindingSource_DataError);
            bindingSource.PositionChanged += new EventHandler(bindingSource_PositionChanged);
            bindingSource.CurrentItemChanged += new EventHandler(bindingSource_CurrentItemChanged);
            bindingSource.CurrentChanged += new EventHandler(bindingSource_CurrentChanged);
            bindingSource.DataMemberChanged += new EventHandler(bindingSource_DataMemberChanged);
            bindingSource.DataSourceChanged += new EventHandler(bindingSource_DataSourceChanged);
        }

        void bindingSource_DataSourceChanged(object sender, EventArgs e) {
        }

        void bindingSource_DataMemberChanged(object sender, EventArgs e) {
        }

        void bindingSource_CurrentChanged(object sender, EventArgs e) {
            var rowView = bindingSource.Current as DataRowView;
        }

        /// <summary>
        /// Any change to the current item counts as an edit, except while initShield is set, which
        /// keeps the binding setup in Init from marking the data as changed.
        /// </summary>
        void bindingSource_CurrentItemChanged(object sender, EventArgs e) {
            if (initShield) { return; }
            dataHasChanged = true;
        }

        /// <summary>
        /// lastPosition must be copied before currentPosition is overwritten. Moving from row 2 to
        /// row 3 leaves lastPosition 2 and currentPosition 3.
        /// </summary>
        void bindingSource_PositionChanged(object sender, EventArgs e) {
            lastPosition = currentPosition;
            currentPosition = bindingSource.Position;
        }

        /// <summary>
        /// Disposes only the binding source and is separate from Dispose(bool). A second call does
        /// nothing.
        /// </summary>
        public void DisposeControl() {
            if (!isDisposed) {
                bindingSource.Dispose();
                isDisposed = true;
            }
        }

        /// <summary>
        /// Binding conversion errors appear in a message box owned by this control instead of being
        /// raised.
        /// </summary>
        void bindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e) {
            MessageBox.Show(this, e.Exception.Message);
        }

        /// <summary>
        /// Rebinds to another table and shows its first row. The handler is removed before it is
        /// added, so calling this twice with the same table subscribes it only once.
        /// </summary>
        public void BindData(DataTable data) {
            bindingSource.DataSource = data;
            bindingSource.Position = 0;
            data.RowChanged -= Data_RowChanged;
            data.RowChanged += Data_RowChanged;
        }

        /// <summary>
        /// Any column change in a table bound through BindData marks the host editor dirty.
        /// </summary>
        void Data_RowChanged(object sender, DataRowChangeEventArgs e) {
            EditorControl.IsDirty = true;
        }

        bool initShield = false;

        /// <summary>
        /// Builds the form: each DataColumn becomes one grid row, with the label in column 0, the
        /// editor in column 1 and an optional Edit button in column 2. The fields must be assigned
        /// before InitLayoutPanel runs, because it sizes the grid from dataTable.
        /// </summary>
        public void Init(IMessageService ims, DbTable dbTable, DataTable data, DatabaseProvider provider, int position) {
            this.ims = ims;
            this.dataTable = data;
            this.dataProvider = provider;
            this.dbTable = dbTable;
            // Column metadata must be loaded before the bindings are built, because
            // GetNumberBinding and DateTimeBinding look columns up in dbTable.Columns.
            dbTable.LoadColumns(false);

            initShield = true;

            // An unnamed table leaves Text unchanged; otherwise ": " and the table name are
            // appended.
            if (data.TableName.Length > 0) {
                Text += ": " + data.TableName;
            }

            InitLayoutPanel();
            var column = 0;
            var row = 0;
            var countColumns = 0;

            foreach (DataColumn dataColumn in data.Columns) {
                countColumns++;

                var label = new LabelX {
                    Text = CutLabelName(dataColumn.ColumnName) + " (" + dataColumn.DataType.Name + "):",
                    Font = font,
                    Dock = DockStyle.Fill
                };
                // Shades every second label light gray: the 2nd, 4th and later columns.
                if (countColumns % 2 == 0) {
                    label.BackColor = Color.LightGray;
                }
                layoutPanel.Controls.Add(label, column, row);

                // Strings get a multi-line text box and an Edit button. The button's Tag holds the
                // column name so TextEdit_Click knows which column to open.
                if (dataColumn.DataType == typeof(String)) {
                    label.Text = CutLabelName(dataColumn.ColumnName) + " (Text):";

                    var bind = GetTextBinding(dataColumn);
                    // When the row holds DBNull, the text box shows the column's default value.
                    bind.NullValue = dataColumn.DefaultValue;
                    var textBox = new TextBoxX {
                        Border = { Class = "TextBoxBorder", CornerType = DevComponents.DotNetBar.eCornerType.Square },
                        Name = "textBoxDropDown" + row,
                        PreventEnterBeep = true,
                        TabIndex = row,
                        Multiline = true,
                        ScrollBars = System.Windows.Forms.ScrollBars.Vertical,
                        Location = new System.Drawing.Point(0, 274),
                        Size = new System.Drawing.Size(196, 19),
                        Dock = DockStyle.Fill
                    };
                    textBox.DataBindings.Add(bind);
                    layoutPanel.Controls.Add(textBox, column + 1, row);

                    var buttonEditText = new ButtonX { Text = "Edit...", Tag = dataColumn.ColumnName, Size = new System.Drawing.Size(45, 23) };
                    buttonEditText.Click += TextEdit_Click;
                    layoutPanel.Controls.Add(buttonEditText, column + 2, row);
                }

                else if (dataColumn.DataType == typeof(Int32)    || dataColumn.DataType == typeof(Single) || 
                         dataColumn.DataType == typeof(Double)   || dataColumn.DataType == typeof(Decimal)|| 
                         dataColumn.DataType == typeof(Int64)    || dataColumn.DataType == typeof(Int16)  || 
                         dataColumn.DataType == typeof(UInt32)   || dataColumn.DataType == typeof(UInt16) ||
                         dataColumn.DataType == typeof(UInt64)) {

                    // Every numeric type here shares one plain TextBox. bind_NumberParse only
                    // checks Int32, Double, Decimal, Single and Int16 text; the other types rely
                    // on the binding's own conversion.
                    var bind = GetNumberBinding(dataColumn);
                    var textBox = new System.Windows.Forms.TextBox {
                        Name = "TextBox" + row,
                        Dock = DockStyle.Fill
                    };
                    textBox.DataBindings.Add(bind);
                    layoutPanel.Controls.Add(textBox, column + 1, row);
                }

                else if (dataColumn.DataType == typeof(DateTime)) {
                    label.Font = fontDateTime;
                    label.ForeColor = dateTimeColor;

                    var dateTimePicker = new DateTimeInput();
                    dateTimePicker.ButtonDropDown.Visible = true;
                    dateTimePicker.Format = eDateTimePickerFormat.Custom;
                    // Shows the current culture's short date followed by 24-hour time; a short
                    // date pattern of dd.MM.yyyy gives dd.MM.yyyy HH:mm:ss.
                    dateTimePicker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
                    dateTimePicker.ShowCheckBox = false;
                    dateTimePicker.ShowUpDown = true;
                    dateTimePicker.Dock = DockStyle.Fill;
                    dateTimePicker.DataBindings.Add(DateTimeBinding(dataColumn));
                    dateTimePicker.TextChanged += dtpic_TextChanged;
                    layoutPanel.Controls.Add(dateTimePicker, column + 1, row);
                }

                else if (dataColumn.DataType.Name == "MySqlDateTime") {
                    // Matched by type name, so this file needs no reference to the assembly that
                    // defines the type. Values pass through dataProvider.ConvertDateTime in both
                    // directions.
                    label.Font = fontDateTime;
                    label.ForeColor = dateTimeColor;

                    var dateTimePicker = new DateTimeInput();
                    dateTimePicker.Format = eDateTimePickerFormat.Custom;
                    dateTimePicker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
                    dateTimePicker.ShowCheckBox = false;
                    dateTimePicker.ShowUpDown = true;
                    dateTimePicker.Dock = DockStyle.Fill;
                    dateTimePicker.Size = new System.Drawing.Size(200, 23);
                    dateTimePicker.DataBindings.Add(MySqlDateTimeBinding(dataColumn));
                    layoutPanel.Controls.Add(dateTimePicker, column + 1, row);
                }

                else if (dataColumn.DataType == typeof (TimeSpan)) {
                    // Time-only picker. TimeBinding's handlers convert between the picker's
                    // DateTime and the column's TimeSpan.
                    label.Text = CutLabelName(dataColumn.ColumnName) + " (TimeSpan):";

                    label.Font = fontDateTime;
                    label.ForeColor = dateTimeColor;

                    var dateTimePicker = new DateTimeInput {
                        Format = eDateTimePickerFormat.Time,
                        ShowCheckBox = false,
                        ShowUpDown = true,
                        Dock = DockStyle.Fill,
                        Size = new System.Drawing.Size(200, 23)
                    };
                    dateTimePicker.DataBindings.Add(TimeBinding(dataColumn.ColumnName));
                    layoutPanel.Controls.Add(dateTimePicker, column + 1, row);
                }
                
                else if (dataColumn.DataType == typeof (Byte[])) {
                    // Byte arrays are not bound. A disabled placeholder box stands in for the
                    // value, and the Edit button opens the cmsBLOBEditor menu with its image, text
                    // and file choices.
                    label.ForeColor = System.Drawing.Color.DarkBlue;

                    var textBox = new TextBox {
                        Enabled = false,
                        Text = "BLOB Data",
                        Dock = DockStyle.Fill,
                        Size = new System.Drawing.Size(150, 23)
                    };
                    layoutPanel.Controls.Add(textBox, column + 1, row);

                    var buttonEditBlob = new ButtonX {
                        Text = "Edit...",
                        Tag = dataColumn.ColumnName,
                        Size = new System.Drawing.Size(45, 23)
                    };
                    buttonEditBlob.Click += BLOBEdit_Click;
                    layoutPanel.Controls.Add(buttonEditBlob, column + 2, row);
                }
                
                else if (dataColumn.DataType == typeof(Boolean)) {
                    // Booleans bind to Checked through GetCheckBoxBinding.
                    var cb = new CheckBox {
                        Dock = DockStyle.Fill,
                        Size = new System.Drawing.Size(50, 23)
                    };
                    cb.CheckedChanged += tb_TextChanged;
                    cb.DataBindings.Add(GetCheckBoxBinding(dataColumn));
                    layoutPanel.Controls.Add(cb, column + 1, row);
                } else {
                    // Any other type is shown read-only as text in a disabled box with a dark gray
                    // label.
                    label.ForeColor = System.Drawing.Color.DarkGray;

                    var textBox = new TextBox {
                        Enabled = false,
                        Dock = DockStyle.Fill,
                        Size = new System.Drawing.Size(100, 23)
                    };
                    textBox.DataBindings.Add(GetTextBinding(dataColumn));
                    layoutPanel.Controls.Add(textBox, column + 1, row);
                }
                // row advances once per column, so each grid row equals the column's ordinal.
                row++;
            }

            // An empty table gets one blank row so the bindings have a current record. AddDataRow
            // ignores any exception from NewRow or Rows.Add.
            if (data.Rows.Count == 0) {
                AddDataRow();
            }
            initShield = false;
        }

        void dtpic_TextChanged(object sender, EventArgs e) {
        }

        void tb_TextChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Moves the shown row from outside. The move is ignored while navigateShield is set, which
        /// is while NavigateToPosition is calling EditorControl.GoToRow.
        /// </summary>
        public void GoToPosition(int newPosition) {
            if (navigateShield) { return; }
            bindingSource.Position = newPosition;
        }

        /// <summary>
        /// Names longer than 100 characters keep their first 47 and last 50 characters with "..."
        /// between, giving exactly 100. A 120-character name becomes 47 + 3 + 50 = 100 characters;
        /// a name of 100 or fewer is returned unchanged.
        /// </summary>
        string CutLabelName(string labelName) {
            if (labelName.Length > 100) {
                string cutLabelName = labelName.Substring(0, 47) + "..." + labelName.Substring(labelName.Length - 50, 50);
                return cutLabelName;
            } else {
                return labelName;
            }
        }

        /// <summary>
        /// Appends an empty row straight to the table, bypassing the binding source. Failures, such
        /// as a constraint violation, are discarded.
        /// </summary>
        void AddDataRow() {
            try {
                var dataRow = dataTable.NewRow();
                dataTable.Rows.Add(dataRow);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Sets up a three-column grid: 30% for labels, 70% for editors and 60 pixels for Edit
        /// buttons. With n data columns, RowCount becomes n + 1 and n + 2 row styles of 26 pixels
        /// are added; 5 columns give RowCount 6 and seven styles.
        /// </summary>
        void InitLayoutPanel() {
            pageCounter++;

            var columns = dataTable.Columns;
            numberOfItemsOnePage = columns.Count;

            // Removes the designer's single-column styles before the new ones are added.
            layoutPanel.RowStyles.Clear();
            layoutPanel.ColumnStyles.Clear();

            layoutPanel.ColumnCount = 3;
            layoutPanel.RowCount = numberOfItemsOnePage;

            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));

            layoutPanel.RowCount = numberOfItemsOnePage + 1;
            for (int i = 0; i <= numberOfItemsOnePage; i++) {
                layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
            }
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
        }


        /// <summary>
        /// Remembers the column from the button's Tag, then opens the BLOB menu 5 pixels right of
        /// and below the button's corner. The menu items then act on columnName.
        /// </summary>
        void BLOBEdit_Click(object sender, EventArgs e) {
            var buttonEdit = sender as ButtonX;
            columnName = (string) buttonEdit.Tag;

            cmsBLOBEditor.Show(buttonEdit, 5, 5);
        }

        void TextEdit_Click(object sender, EventArgs e) {
            var buttonEdit = sender as ButtonX;
            columnName = (string) buttonEdit.Tag;
            OpenTextEditor();
        }

        /// <summary>
        /// With no current row (Position -1), a row is added first so there is a target. The column
        /// is written only when the dialog returns OK with non-null image data.
        /// </summary>
        void OpenImageEditor() {
            if (bindingSource.Position == -1) {
                bindingSource.AddNew();
            }
            var row = dataTable.Rows[bindingSource.Position];

            using (ImageEditor ie = new ImageEditor()) {
                ie.InitData(row[columnName]);
                if (ie.ShowDialog(this) == DialogResult.OK) {
                    if (ie.ImageData != null)
                        row[columnName] = ie.ImageData;
                }
            }
        }

        void OpenTextEditor() {
            var row = dataTable.Rows[bindingSource.Position];
            // True for byte array columns, so TextEditor receives the value as binary.
            var bin = dataTable.Columns[columnName].DataType == typeof (Byte[]);

            using (TextEditor bdf = new TextEditor()) {
                var val = row[columnName];

                bdf.InitData(val, bin);
                if (bdf.ShowDialog(this) == DialogResult.OK) {
                    try {
                        // Binary data takes precedence over text. Empty text leaves the column
                        // unchanged, so this dialog cannot clear a text value.
                        if (bdf.BLOBData != null) {
                            row[columnName] = bdf.BLOBData;
                            // EndEdit commits the change so RowState shows it before SaveChanges
                            // checks for modified rows.
                            row.EndEdit();
                        } else if (bdf.textValue.Length > 0) {
                            row[columnName] = bdf.textValue;
                            row.EndEdit();
                        }
                    } catch (Exception ex) {
                        ims.ShowErrorDialog(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the chosen file's data into the remembered column of the current row. Cancel or
        /// null data leaves the row untouched.
        /// </summary>
        void addFileToolStripMenuItem_Click(object sender, EventArgs e) {
            var row = dataTable.Rows[bindingSource.Position];

            using (FileBrowseForm ie = new FileBrowseForm()) {
                if (ie.ShowDialog(this) == DialogResult.OK)
                    if (ie.Data != null)
                        row[columnName] = ie.Data;
            }
        }

        /// <summary>
        /// Both update modes are OnPropertyChanged, so each keystroke is written to the row and row
        /// changes refresh the box at once. Null text is written back as the column's default
        /// value.
        /// </summary>
        Binding GetTextBinding(DataColumn col) {
            var x = new Binding("Text", bindingSource, col.ColumnName, true);
            x.DataSourceNullValue = col.DefaultValue;
            x.FormattingEnabled = true;
            x.Format += bind_TextFormat;
            x.Parse += bind_Parse;
            x.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            x.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return x;
        }

        /// <summary>
        /// The null value written back is the metadata default only when it parses as Int32,
        /// otherwise DBNull. A default of "0" gives 0, while "1.5", empty text or a column missing
        /// from the metadata give DBNull.
        /// </summary>
        Binding GetNumberBinding(DataColumn col) {
            var dbColumn = dbTable.Columns[col.ColumnName] as DbColumn;
            object defaultValue = null;
            if (dbColumn != null) {
                Int32 d = -9999999;
                if (Int32.TryParse(dbColumn.DefaultValue.ToString(), out d)) {
                    defaultValue = d;
                }
            }
            var x = new Binding("Text", bindingSource, col.ColumnName, true);
            x.DataSourceNullValue = defaultValue ?? DBNull.Value;
            x.Format += bind_NumberFormat;
            x.Parse += bind_NumberParse;
            x.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            x.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return x;
        }

        /// <summary>
        /// An unset value is written back as the column default, or as false when the default is
        /// null.
        /// </summary>
        Binding GetCheckBoxBinding(DataColumn col) {
            var x = new Binding("Checked", bindingSource, col.ColumnName, true);
            x.DataSourceNullValue = col.DefaultValue ?? false;
            x.Format += bind_Format;
            x.Parse += bind_Parse;
            x.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            x.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return x;
        }

        /// <summary>
        /// A null picker value is written as the column default when the metadata knows the column,
        /// otherwise as DateTime.MinValue.
        /// </summary>
        Binding DateTimeBinding(DataColumn col) {
            var dbColumn = dbTable.Columns[col.ColumnName] as DbColumn;
            object defaultValue = dbColumn != null ? col.DefaultValue : DateTime.MinValue;

            var x = new Binding("Value", bindingSource, col.ColumnName, true);
            x.DataSourceNullValue = defaultValue;
            x.FormattingEnabled = true;
            x.Format += DateTime_Format;
            x.Parse += DateTime_Parse;
            x.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            x.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            x.BindingComplete += delegate(object sender, BindingCompleteEventArgs e) {
                var b = e.Exception as FormatException;
            };
            return x;
        }

        /// <summary>
        /// Null is written as the column default or DateTime.MinValue. The Format and Parse
        /// handlers convert through the provider.
        /// </summary>
        Binding MySqlDateTimeBinding(DataColumn col) {
            var x = new Binding("Value", bindingSource, col.ColumnName, true) {
                DataSourceNullValue = col.DefaultValue ?? DateTime.MinValue,
                FormatString = "dd.MM.yyyy hh:mm:ss"
            };
            x.Format += MySqlDateTime_Format;
            x.Parse += MySqlDateTime_Parse;
            x.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            x.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            x.BindingComplete += delegate(object sender, BindingCompleteEventArgs e) {
                var b = e.Exception as FormatException;
            };
            return x;
        }

        /// <summary>
        /// The parameter hides the columnName field, so this method never reads the Edit-button
        /// column. Null is written back as DBNull.
        /// </summary>
        Binding TimeBinding(string columnName) {
            var x = new Binding("Value", bindingSource, columnName, true) {
                FormatString = "HH:mm.ss",
                DataSourceNullValue = DBNull.Value
            };
            x.Format += Time_Format;
            x.Parse += Time_Parse;
            x.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            x.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return x;
        }

        void bind_Parse(object sender, ConvertEventArgs e) {
        }

        void bind_Format(object sender, ConvertEventArgs e) {
        }

        void bind_TextFormat(object sender, ConvertEventArgs e) {
        }

        /// <summary>
        /// Only validates: the parse result is discarded and e.Value stays as entered text. Bad
        /// input shows an error dialog before the binding's own conversion runs.
        /// </summary>
        void bind_NumberParse(object sender, ConvertEventArgs e) {
            try {
                if (e.DesiredType == typeof(Int32)) {
                    Int32.Parse(e.Value.ToString());
                } else if (e.DesiredType == typeof(Double)) {
                    Double.Parse(e.Value.ToString());
                } else if (e.DesiredType == typeof(Decimal)) {
                    Decimal.Parse(e.Value.ToString());
                } else if (e.DesiredType == typeof(Single)) {
                    Single.Parse(e.Value.ToString());
                } else if (e.DesiredType == typeof(Int16)) {
                    Int16.Parse(e.Value.ToString());
                }
            } catch (Exception ex) {
                ims.ShowErrorDialog(ex);
            }
        }

        void bind_NumberFormat(object sender, ConvertEventArgs e) {
        }
        
        void bind_DateTimeFormat(object sender, ConvertEventArgs e) {
        }

        void bind_CheckBoxFormat(object sender, ConvertEventArgs e) {
        }

        /// <summary>
        /// Acts only when the bound control is a DateTimePicker; otherwise e.Value passes through
        /// unchanged. An unchecked picker stores DBNull, and a checked one stores its value
        /// converted with Convert.ToDateTime.
        /// </summary>
        void DateTime_Parse(object sender, ConvertEventArgs e) {
            var binding = sender as Binding;
            if (binding != null) {
                var dtp = binding.Control as DateTimePicker;
                if (dtp != null) {
                    if (!dtp.Checked) {
                        dtp.ShowCheckBox = true;
                        dtp.Checked = false;
                        e.Value = DBNull.Value;
                    } else {
                        DateTime date = Convert.ToDateTime(e.Value);
                        e.Value = date;
                    }
                }
            }
        }

        /// <summary>
        /// The column holds a TimeSpan, so only the time of day is kept: 14:30:05 on any date
        /// becomes the TimeSpan 14:30:05. DateTime values from other control types are reduced the
        /// same way.
        /// </summary>
        void Time_Parse(object sender, ConvertEventArgs e) {
            var binding = sender as Binding;
            if (binding != null) {
                var dtp = binding.Control as DateTimePicker;
                if (dtp != null) {
                    if (!dtp.Checked) {
                        dtp.ShowCheckBox = true;
                        dtp.Checked = false;
                        e.Value = DBNull.Value;
                    } else {
                        DateTime date = (DateTime) e.Value;
                        e.Value = date.TimeOfDay;
                    }
                } else if (e.Value is DateTime) {
                    e.Value = ((DateTime) e.Value).TimeOfDay;
                }
            }
        }

        /// <summary>
        /// The picker cannot show null, so a null or DBNull value unchecks it and keeps its current
        /// Value; a real value checks it. Parse later reads Checked to decide between DBNull and a
        /// date.
        /// </summary>
        void DateTime_Format(object sender, ConvertEventArgs e) {
            var binding = sender as Binding;
            if (binding != null) {
                var dtp = binding.Control as DateTimePicker;
                if (dtp != null) {
                    if (e.Value == null || e.Value == DBNull.Value) {
                        dtp.ShowCheckBox = true;
                        dtp.Checked = false;
                        e.Value = dtp.Value;
                    } else {
                        dtp.ShowCheckBox = true;
                        dtp.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Like DateTime_Format, but a null value is shown as the picker's current time in long
        /// time format.
        /// </summary>
        void Time_Format(object sender, ConvertEventArgs e) {
            var binding = sender as Binding;
            if (binding != null) {
                var dtp = binding.Control as DateTimePicker;
                if (dtp != null) {
                    if (e.Value == null || e.Value == DBNull.Value) {
                        dtp.ShowCheckBox = true;
                        dtp.Checked = false;
                        e.Value = dtp.Value.ToLongTimeString();
                    } else {
                        dtp.ShowCheckBox = true;
                        dtp.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Null shows the provider's conversion of the picker's current value; conversion errors
        /// appear in a message box.
        /// </summary>
        void MySqlDateTime_Format(object sender, ConvertEventArgs e) {
            try {
                var binding = sender as Binding;
                if (binding != null) {
                    var dtp = binding.Control as DateTimePicker;
                    if (dtp != null) {
                        if (e.Value == null || e.Value == DBNull.Value) {
                            dtp.ShowCheckBox = true;
                            dtp.Checked = false;
                            e.Value = dataProvider.ConvertDateTime(dtp.Value);
                        }
                        else {
                            dtp.ShowCheckBox = true;
                            dtp.Checked = true;
                        }
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// An unchecked picker stores DBNull; a checked one is converted with Convert.ToDateTime
        /// and then by the provider. Errors appear in a message box.
        /// </summary>
        void MySqlDateTime_Parse(object sender, ConvertEventArgs e) {
            try {
                var binding = sender as Binding;
                if (binding != null) {
                    var dtp = binding.Control as DateTimePicker;
                    if (dtp != null) {
                        if (!dtp.Checked) {
                            dtp.ShowCheckBox = true;
                            dtp.Checked = false;
                            e.Value = DBNull.Value;
                        } else {
                            DateTime date = Convert.ToDateTime(e.Value);
                            e.Value = dataProvider.ConvertDateTime(date);
                        }
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(this, ex.Message);
            }
        }

        void button2_Click(object sender, EventArgs e) {
        }

        void button3_Click(object sender, EventArgs e) {
            bindingSource.MoveNext();
        }

        /// <summary>
        /// Toolbar save: writes the table without asking.
        /// </summary>
        public void btnSave_Click(object sender, EventArgs e) {
            SaveCurrentChanges(true);
        }

        /// <summary>
        /// Commits the row that was current before the last move, and saves with a question only if
        /// that row is no longer Unchanged.
        /// </summary>
        void SaveLastChanges() {
            var currentRow = dataTable.Rows[lastPosition];
            currentRow.EndEdit();
            if (currentRow.RowState != DataRowState.Unchanged)
                SaveChanges(false, lastPosition);
        }

        public void SaveCurrentChanges(bool forceSave) {
            SaveChanges(forceSave, bindingSource.Position);
        }

        /// <summary>
        /// Commits the row at position and then every row in order. When not forced, the first row
        /// that is not Unchanged triggers a single question and ends the loop, so later rows are
        /// not committed in this pass. Example: rows 0 to 4 with row 2 modified commits rows 0 to
        /// 2, asks once, and on Yes saves the whole table. Position -1 fails the index and shows an
        /// error.
        /// </summary>
        void SaveChanges(bool forceSave, int position) {
            try {
                var save = forceSave;
                var currentRow = dataTable.Rows[position];
                currentRow.EndEdit();

                foreach (DataRow row in dataTable.Rows) {
                    row.EndEdit();

                    if (!forceSave) {
                        if (row.RowState != DataRowState.Unchanged) {
                            if (ims.ShowQuestionDialog("Data has been changed. Do you want to save the changes?") == NMessageBoxResult.Yes) {
                                save = true;
                                break;
                            } else {
                                break;
                            }
                        }
                    }
                }

                if (save) {
                    dbTable.SaveTable(dataTable);
                    dataHasChanged = false;
                }

                // IsDirty is cleared even when the user answered No and nothing was saved.
                EditorControl.IsDirty = false;
            } catch (Exception ex) {
                ims.ShowErrorDialog(ex);
            }
        }

        void btnClose_Click(object sender, EventArgs e) {
        }

        void btnNew_Click(object sender, EventArgs e) {
            AddNewRow();
        }

        void btnCopyRows_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// AddNew appends a row through the binding source and moves to it, and EndEdit commits it.
        /// Each metadata column present in the table with a non-empty default then has that default
        /// assigned. A default that does not fit the column's type is skipped, and any other
        /// failure is ignored.
        /// </summary>
        public void AddNewRow() {
            try {
                var newRow = bindingSource.AddNew() as DataRowView;
                bindingSource.EndEdit();

                var currentRow = newRow.Row;
                foreach (DbColumn column in dbTable.Columns) {
                    var dataColumn = dataTable.Columns[column.Name];
                    if (dataColumn != null) {
                        try {
                            if (column.DefaultValue != string.Empty) {
                                currentRow[dataColumn] = column.DefaultValue;
                            }
                        } catch (Exception) {
                        }
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Asks before deleting the current row.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e) {
            if (MessageBoxEx.Show(this, "Are you sure you want to delete this record?", "Confirm Delete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                try {
                    int position = bindingSource.Position;
                    var currentRow = dataTable.Rows[position];
                    currentRow.EndEdit();
                    // The Added state must be read before RemoveCurrent, which removes the row. A
                    // row that was never saved is removed from memory only; a stored row causes
                    // SaveTable.
                    var added = currentRow.RowState == DataRowState.Added;
                    bindingSource.RemoveCurrent();
                    if (!added) {
                        dbTable.SaveTable(dataTable);
                    }
                } catch (Exception ex) {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        void imageEditorToolStripMenuItem_Click(object sender, EventArgs e) {
            OpenImageEditor();
        }

        void textEditorToolStripMenuItem_Click(object sender, EventArgs e) {
            OpenTextEditor();
        }

        /// <summary>
        /// Closing asks whether to save unsaved edits, then unhooks the DataError handler.
        /// </summary>
        void DataEditorForm_FormClosing(object sender, FormClosingEventArgs e) {
            SaveCurrentChanges(false);
            bindingSource.DataError -= bindingSource_DataError;
        }

        /// <summary>
        /// The designer assigns this button to the navigator before subscribing this handler, so
        /// the navigator's own move normally has updated currentPosition by the time this runs and
        /// syncs the host editor.
        /// </summary>
        void bindingNavigatorMoveNextItem_Click(object sender, EventArgs e) {
            initShield = true;
            NavigateToPosition();
        }

        void bindingNavigatorMoveLastItem_Click(object sender, EventArgs e) {
            initShield = true;
            NavigateToPosition();
        }

        void bindingNavigatorMovePreviousItem_Click(object sender, EventArgs e) {
            initShield = true;
            NavigateToPosition();
        }

        void bindingNavigatorMoveFirstItem_Click(object sender, EventArgs e) {
            initShield = true;
            NavigateToPosition();
        }

        /// <summary>
        /// Tells the host editor to show currentPosition while the shield is set. The position box
        /// shows the 1-based index, so currentPosition 0 displays as "1".
        /// </summary>
        void NavigateToPosition() {
            navigateShield = true;
            EditorControl.GoToRow(currentPosition);
            navigateShield = false;
            bindingNavigatorPositionItem.Text = (currentPosition + 1).ToString();
        }

        bool navigateShield = false;

        /// <summary>
        /// Moves the binding source from outside. It returns early when a sync is already running
        /// or the source is already at newPosititon, so there are no repeated position events.
        /// </summary>
        public void NavigateToPosition(int newPosititon) {
            if (navigateShield || bindingNavigator.BindingSource.Position == newPosititon) { return; }
            navigateShield = true;
            bindingNavigator.BindingSource.Position = newPosititon;
            bindingNavigatorPositionItem.Text = newPosititon.ToString();
            navigateShield = false;
        }
    }
}
