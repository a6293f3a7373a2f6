/*
 * Shows one row of a DataTable at a time and lets the user edit, add, delete and save rows. Init
 * lays out a label and an editor control for each column, choosing the control by column type, and
 * places them on tab pages. Every control binds to one shared BindingSource that the navigator
 * also drives, so moving to another row refreshes every editor at once. Format and Parse handlers
 * convert between cell values and picker state, with an unchecked DateTimePicker standing for
 * DBNull. Saving goes through DatabaseProvider.UpdateData with the adapter id given to Init.
 * Moving away from a changed row, or closing the form, asks whether to save it.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Common.Controls;
using Cymevio.Common.SystemX;

namespace Cymevio.Database.Logic.Win.DataEdit
{
    /// <summary>
    /// A modal editor form whose per-column controls exist only after Init has run; before that it
    /// holds just the navigator, the empty tab control and the bottom buttons.
    /// </summary>
    public class DataEditorForm : Form
    {
        #region Constants

        /// <summary>
        /// Label width in pixels. Editors start at x + lbLength, so with x = 10 every editor's left
        /// edge is at 290.
        /// </summary>
        private const int lbLength = 280;
        /// <summary>
        /// Width of the string and numeric text boxes. A string column's Edit button sits right
        /// after its text box, at 290 + 460 = 750.
        /// </summary>
        private const int editorLength = 460;

        #endregion

        #region Members

        /// <summary>
        /// These fonts are static, so every instance of the form shares them.
        /// </summary>
        private static Font font = new Font("Arial", 8.25f, FontStyle.Bold);
        private static Font fontDateTime = new Font("Times New Roman", 8.25f, FontStyle.Bold);
        private static Color dateTimeColor = Color.Black;
        private static AnchorStyles anchStyle = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        private IMessageService ims;
        /// <summary>
        /// The single binding source used by the navigator and by every generated control, so
        /// changing Position moves all editors together.
        /// </summary>
        private BindingSource bindingSource = new BindingSource();
        private DataTable dataTable;
        private DatabaseProvider dataProvider;
        /// <summary>
        /// Passed unchanged to every DatabaseProvider.UpdateData call made by this form.
        /// </summary>
        private Guid adapterId;

        /// <summary>
        /// Incremented before each page is created, so the first page is titled "Data Page 1".
        /// </summary>
        private int pageCounter = 0;
        private bool dataHasChanged = false;
        /// <summary>
        /// lastPosition and currentPosition are updated only by bindingSource_PositionChanged.
        /// SaveLastChanges reads lastPosition to find the row the user just left.
        /// </summary>
        private int lastPosition = 0;
        private int currentPosition = 0;
        private int columnIndex = 1;
        /// <summary>
        /// Vertical distance between column rows. Init opens a new tab page once y passes 500.
        /// </summary>
        private int bottomSpace = 30;
        /// <summary>
        /// While true, item changes do not set dataHasChanged. Init sets it for the duration of its
        /// setup, and the navigator move handlers also set it.
        /// </summary>
        private bool initShield = false;
        /// <summary>
        /// Name of the column the editor dialogs act on. It is set from the Tag of the last clicked
        /// Edit button, so the BLOB context menu items act on that column.
        /// </summary>
        private string columnName = string.Empty;

        private IContainer components = null;
        private BindingNavigator bindingNavigator;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private ContextMenuStrip cmsBLOBEditor;
        private ToolStripMenuItem imageEditorToolStripMenuItem;
        private ToolStripMenuItem textEditorToolStripMenuItem;
        private ToolStripButton tsbNew;
        private ToolStripButton tsbDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbSave;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem addFileToolStripMenuItem;
        private TabControl tabControl1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private LineSperator lineSperator1;
        private DevComponents.DotNetBar.ButtonX buttonX1;

        #endregion

        #region Constructor

        /// <summary>
        /// Only builds the designer layout. No binding events are wired and ims stays null, so
        /// error and save dialogs cannot be shown from an instance made this way.
        /// </summary>
        public DataEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The constructor to use before Init: it stores the message service and hooks the binding
        /// source events that track position and changes.
        /// </summary>
        public DataEditorForm(IMessageService ims)
        {
            InitializeComponent();
            this.ims = ims;
            // Attaching the navigator to the same source that the generated controls bind to is
            // what keeps the navigator's position box and count in step with the editors.
            bindingNavigator.BindingSource = bindingSource;
            bindingSource.DataError += new BindingManagerDataErrorEventHandler(bindingSource_DataError);
            bindingSource.PositionChanged += new EventHandler(bindingSource_PositionChanged);
            bindingSource.CurrentItemChanged += new EventHandler(bindingSource_CurrentItemChanged);
            bindingSource.CurrentChanged += new EventHandler(bindingSource_CurrentChanged);
            bindingSource.DataMemberChanged += new EventHandler(bindingSource_DataMemberChanged);
            bindingSource.DataSourceChanged += new EventHandler(bindingSource_DataSourceChanged);
        }

        #endregion

        #region Eventhandlers - binding object

        private void bindingSource_DataSourceChanged(object sender, EventArgs e)
        {
        }

        private void bindingSource_DataMemberChanged(object sender, EventArgs e)
        {
        }

        private void bindingSource_CurrentChanged(object sender, EventArgs e)
        {
            object o = bindingSource.Current;
        }
        
        /// <summary>
        /// CurrentItemChanged also fires when a property value of the current row changes, so edits
        /// made through the bound controls set the flag unless the shield is up.
        /// </summary>
        private void bindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            if (initShield) return;
            dataHasChanged = true;
        }

        /// <summary>
        /// Shifts the old position into lastPosition before storing the new one. For example,
        /// moving from row 2 to row 3 leaves lastPosition = 2 and currentPosition = 3.
        /// </summary>
        private void bindingSource_PositionChanged(object sender, EventArgs e)
        {
            lastPosition = currentPosition;
            currentPosition = bindingSource.Position;
        }

        /// <summary>
        /// Binding errors appear in a plain MessageBox that shows only the exception text, not
        /// through the message service.
        /// </summary>
        private void bindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            MessageBox.Show(this, e.Exception.Message);
        }

        #endregion
        
        #region InitControl

        /// <summary>
        /// Builds the editor for the given table and selects the row at position. It sets the
        /// title, binding source, provider and controls, and adds one blank row if the table is
        /// empty.
        /// </summary>
        public void Init(DataTable data, DatabaseProvider provider, Guid adapterId, int position)
        {
            this.adapterId = adapterId;
            // Raised first so that binding the data and creating controls does not mark the row as
            // changed.
            initShield = true;
            TabPage page = AddNewTabPage();
      
            dataTable = data;

            // The table name is appended to the title only when it is not empty, for example "Data
            // Editor: Customers".
            if (data.TableName.Length != 0)
            {
                Text = this.Text + ": " + data.TableName;
            }

            // The data source is set before any control is created, because each binding is made
            // against bindingSource by column name.
            bindingSource.DataSource = data;
            bindingSource.Position = position;
  
            // Must be set before the controls are bound: a MySqlDateTime picker formats its first
            // value through dataProvider.ConvertDateTime as soon as it is bound.
            dataProvider = provider;
            
            int y = 10;
            int x = 10;

            foreach (DataColumn column in data.Columns)
            {
                Label lbLabel = new Label();
                // Builds label text such as "Name (String):", with over-long names shortened by
                // CutLabelName.
                lbLabel.Text = CutLabelName(column.ColumnName) + " (" + column.DataType.Name + "):";
                lbLabel.Font = font;
                lbLabel.TextAlign = ContentAlignment.MiddleRight;
                lbLabel.Size = new Size(lbLength, 23);
                lbLabel.Location = new Point(x, y);
                page.Controls.Add(lbLabel);

                // A 2-pixel green strip drawn under each column row as a separator line.
                Label lb2 = new Label();
                lb2.BackColor = Color.Green;
                lb2.BorderStyle = BorderStyle.Fixed3D;
                lb2.Size = new Size(740, 2);
                lb2.Location = new Point(x, y + 23);
                page.Controls.Add(lb2);

               int xControl = x + lbLength;

                // String columns get a text box plus an Edit button that opens TextEditor for
                // longer text.
                if (column.DataType == SystemTypeUtil.stringType)
                {
                    Binding tbNameBinding = GetTextBinding(column.ColumnName);
                    // A DBNull cell is shown as the column's DefaultValue instead of an empty box.
                    tbNameBinding.NullValue = column.DefaultValue;

                    TextBox tbName = new TextBox();
                    tbName.Location = new Point(xControl, y);
                    tbName.Size = new Size(editorLength, 23);
                    tbName.DataBindings.Add(tbNameBinding);
                    page.Controls.Add(tbName);

                    Button btnEdit = new Button();
                    btnEdit.Text = "Edit...";
                    btnEdit.Tag = column.ColumnName;
                    // Placed 2 pixels higher than the text box so the two controls line up
                    // visually.
                    btnEdit.Location = new Point(xControl + editorLength, y - 2);
                    btnEdit.Size = new Size(50, 23);
                    btnEdit.Click += new EventHandler(TextEdit_Click);
                    page.Controls.Add(btnEdit);

                }

                else if (column.DataType == SystemTypeUtil.intType
                    || column.DataType == SystemTypeUtil.floatType
                    || column.DataType == SystemTypeUtil.doubleType
                    || column.DataType == SystemTypeUtil.longType
                    || column.DataType == SystemTypeUtil.decimalType
                    || column.DataType == SystemTypeUtil.shortType
                    || column.DataType == SystemTypeUtil.uInt32Type
                    || column.DataType == SystemTypeUtil.uInt16Type
                    || column.DataType == SystemTypeUtil.uInt64Type)
                {
                    // Numeric columns get a plain text box. bind_NumberParse test-parses int,
                    // double, decimal, float and short input and reports parse errors through the
                    // message service.
                    Binding binding = GetNumberBinding(column.ColumnName);

                    TextBox tbName = new TextBox();
                    tbName.Location = new Point(xControl, y);
                    tbName.Size = new Size(editorLength, 23);
                    tbName.DataBindings.Add(binding);
                    page.Controls.Add(tbName);
                }

                else if (column.DataType == SystemTypeUtil.dateTime)
                {
                    // DateTime columns get a picker that shows day, month, year and 24-hour time.
                    // DateTimeBinding maps DBNull to an unchecked picker.
                    lbLabel.Font = fontDateTime;
                    lbLabel.ForeColor = dateTimeColor;
                    DateTimePicker dtPicker = new DateTimePicker();
                    dtPicker.Format = DateTimePickerFormat.Custom;
                    dtPicker.CustomFormat = "dd.MM.yyyy HH:mm:ss";
                    dtPicker.Location = new Point(xControl, y);
                    dtPicker.Size = new Size(200, 23);
                    dtPicker.DataBindings.Add(DateTimeBinding(column.ColumnName));
                    page.Controls.Add(dtPicker);
                }

                else if (column.DataType.Name == "MySqlDateTime")
                {
                    // This branch compares the type by its name, so the MySQL type needs no
                    // compile-time reference here. Values pass through
                    // dataProvider.ConvertDateTime in both directions.
                    lbLabel.Font = fontDateTime;
                    lbLabel.ForeColor = dateTimeColor;
                    DateTimePicker dtPicker = new DateTimePicker();
                    dtPicker.CustomFormat = "dd.MM.yyyy HH:mm:ss";
                    dtPicker.Format = DateTimePickerFormat.Custom;
                    dtPicker.Location = new Point(xControl, y);
                    dtPicker.Size = new Size(200, 23);
                    dtPicker.DataBindings.Add(MySqlDateTimeBinding(column.ColumnName));
                    page.Controls.Add(dtPicker);
                }

                else if (column.DataType == SystemTypeUtil.timeSpan)
                {
                    lbLabel.Font = fontDateTime;
                    lbLabel.ForeColor = dateTimeColor;
                    DateTimePicker dtPicker = new DateTimePicker();
                    // TimeSpan columns use a time-only picker with up/down arrows. Time_Parse
                    // keeps only the TimeOfDay of the picker's value.
                    dtPicker.Format = DateTimePickerFormat.Time;
                    dtPicker.ShowUpDown = true;
                    dtPicker.Location = new Point(xControl, y);
                    dtPicker.Size = new Size(200, 23);
                    dtPicker.DataBindings.Add(TimeBinding(column.ColumnName));
                    page.Controls.Add(dtPicker);
                }

                else if (column.DataType == SystemTypeUtil.byteArray)
                {
                    // Byte-array columns get a disabled placeholder box instead of a bound one.
                    // Their Edit button opens the cmsBLOBEditor menu of image, text and file
                    // options.
                    lbLabel.ForeColor = System.Drawing.Color.DarkBlue;
                    TextBox tbName = new TextBox();
                    tbName.Enabled = false;
                    tbName.Text = "BLOB Data";
                    tbName.Location = new Point(xControl, y);
                    tbName.Size = new Size(150, 23);
                    page.Controls.Add(tbName);

                    Button btnEdit = new Button();
                    btnEdit.Text = "Edit...";
                    btnEdit.Tag = column.ColumnName;
                    btnEdit.Location = new Point(xControl + 260, y - 2);
                    btnEdit.Size = new Size(75, 23);
                    btnEdit.Click += new EventHandler(BLOBEdit_Click);
                    page.Controls.Add(btnEdit);
                }

                else if (column.DataType == SystemTypeUtil.boolType)
                {
                    // Boolean columns bind directly to the check box's Checked property.
                    lbLabel.ForeColor = Color.Orange;
                    CheckBox cbCheck = new CheckBox();
                    cbCheck.Location = new Point(xControl, y);
                    cbCheck.Size = new Size(50, 23);
                    cbCheck.DataBindings.Add(GetCheckBoxBinding(column.ColumnName));
                    page.Controls.Add(cbCheck);
                }

                else
                {
                    // Any other column type is shown through a disabled text box, so it cannot be
                    // edited here.
                    lbLabel.ForeColor = Color.DarkGray;
                    TextBox tbName = new TextBox();
                    tbName.Enabled = false;
                    tbName.Location = new Point(xControl, y);
                    tbName.Size = new Size(100, 23);
                    tbName.DataBindings.Add(GetTextBinding(column.ColumnName));
                    page.Controls.Add(tbName);
                }

                // Rows advance by 30 pixels: after n columns, y = 10 + 30n. This exceeds 500 at n
                // = 17 (y = 520), so each page holds 17 columns before a new page is opened.
                y = y + bottomSpace;
                if (y > 500)
                {
                    page = AddNewTabPage();
                    y = 10;
                    x = 10;
                    columnIndex = 1;
                }
            }

            // An empty table gets one blank row so the bound editors have a current row. This is
            // added while the shield is still up.
            if (data.Rows.Count == 0)
            {
                AddDataRow();
            }

            // From here on, edits to the current item set dataHasChanged.
            initShield = false;
        }

        /// <summary>
        /// Names up to 100 characters are returned unchanged. Longer names become the first 47
        /// characters, "..." and the last 50 characters, for exactly 100. For example, a
        /// 120-character name keeps characters 0–46 and 70–119.
        /// </summary>
        private string CutLabelName(string labelName)
        {
            if (labelName.Length > 100)
            {
                string abc = labelName.Substring(0, 47) + "..." + labelName.Substring(labelName.Length - 50, 50);
                return abc;
            }
            else return labelName;
        }

        #endregion

        #region AddNewRow

        /// <summary>
        /// Adds the new row directly to the table rather than through the binding source, so it
        /// enters the table with RowState Added.
        /// </summary>
        private void AddDataRow()
        {
            DataRow row = dataTable.NewRow();
            dataTable.Rows.Add(row);
        }

        private TabPage AddNewTabPage()
        {
            pageCounter++;
            TabPage tp = new TabPage("Data Page " + pageCounter);
            tabControl1.TabPages.Add(tp);
            return tp;
        }

        #endregion

        #region EditButton Handling

        /// <summary>
        /// Remembers the clicked column and opens the BLOB menu 5 pixels right and below the
        /// button's corner. The menu item handlers then work on columnName.
        /// </summary>
        private void BLOBEdit_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            columnName = (string)btn.Tag;
            cmsBLOBEditor.Show(btn, 5, 5);
        }
        
        /// <summary>
        /// String columns skip the menu and go straight to the text editor.
        /// </summary>
        private void TextEdit_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            columnName = (string)btn.Tag;
            OpenTextEditor();
        }

        #endregion

        #region Opening Image/TextEditor

        /// <summary>
        /// If the binding source has no current item (Position -1), a new row is added first so
        /// there is a row to index.
        /// </summary>
        private void OpenImageEditor()
        {
            if (bindingSource.Position == -1) bindingSource.AddNew();
            DataRow currentRow = dataTable.Rows[bindingSource.Position];

            using (ImageEditor imageEditor = new ImageEditor())
            {
                imageEditor.InitData(currentRow[columnName]);
                // The cell is written only when the dialog returns OK and ImageData is not null,
                // so Cancel or an empty result leaves the cell as it was.
                if (imageEditor.ShowDialog(this) == DialogResult.OK)
                {
                    if (imageEditor.ImageData != null)
                    {
                        currentRow[columnName] = imageEditor.ImageData;
                    }
                }
            }
        }

        /// <summary>
        /// Opens TextEditor on the current cell. It is reached both from a string column's Edit
        /// button and from the BLOB menu. byteArrayEdit tells the editor whether the column holds
        /// bytes.
        /// </summary>
        private void OpenTextEditor()
        {
            DataRow currentRow = dataTable.Rows[bindingSource.Position];
            DataColumn currentColumn = dataTable.Columns[columnName];

            bool byteArrayEdit = currentColumn.DataType == typeof(byte[]);

            using (TextEditor textEditor = new TextEditor())
            {
                object data = currentRow[columnName];
                textEditor.InitData(data, byteArrayEdit);
                if (textEditor.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // BLOBData takes precedence. Otherwise only non-empty text is written, so
                        // an empty text result does not clear the cell. EndEdit commits the value
                        // so RowState reflects the change when saving.
                        if (textEditor.BLOBData != null)
                        {
                            currentRow[columnName] = textEditor.BLOBData;
                            currentRow.EndEdit();
                        }
                        else if (textEditor.textValue.Length > 0)
                        {
                            currentRow[columnName] = textEditor.textValue;
                            currentRow.EndEdit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Assignment errors, such as a value the column type rejects, are reported
                        // through the message service instead of closing the dialog flow.
                        ims.ShowErrorDialog(ex);
                    }
                }
            }
        }

        
        #endregion

        #region MenuItem Handling

        /// <summary>
        /// Writes the data of a file chosen in FileBrowseForm into the last clicked BLOB column.
        /// The row is taken before the dialog opens, and a null result writes nothing.
        /// </summary>
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRow currentRow = dataTable.Rows[bindingSource.Position];
            using (FileBrowseForm browseForm = new FileBrowseForm())
            {
                if (browseForm.ShowDialog(this) == DialogResult.OK)
                {
                    if (browseForm.Data != null)
                    {
                        currentRow[columnName] = browseForm.Data;
                    }
                }
            }
        }

        #endregion

        #region Bindings

        /// <summary>
        /// Text binding with formatting enabled. Its Format and Parse handlers leave values
        /// unchanged, so the binding's default conversion applies. OnPropertyChanged pushes each
        /// keystroke into the row.
        /// </summary>
        private Binding GetTextBinding(string columnName)
        {
            Binding binding = new Binding("Text", bindingSource, columnName, true);
            binding.FormattingEnabled = true;
            binding.Format += new ConvertEventHandler(bind_TextFormat);
            binding.Parse += new ConvertEventHandler(bind_Parse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

            return binding;
        }

        /// <summary>
        /// The fourth constructor argument turns formatting on. The parse handler only test-parses
        /// the text and leaves e.Value for the binding to convert.
        /// </summary>
        private Binding GetNumberBinding(string columnName)
        {
            Binding binding = new Binding("Text", bindingSource, columnName, true);
     
            binding.Format += new ConvertEventHandler(bind_NumberFormat);
            binding.Parse += new ConvertEventHandler(bind_NumberParse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

            return binding;
        }

        /// <summary>
        /// Binds the Checked property. The attached Format and Parse handlers leave values
        /// unchanged.
        /// </summary>
        private Binding GetCheckBoxBinding(string columnName)
        {
            Binding binding = new Binding("Checked", bindingSource, columnName, true);
            binding.Format += new ConvertEventHandler(bind_Format);
            binding.Parse += new ConvertEventHandler(bind_Parse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

            return binding;
        }
    
        /// <summary>
        /// DateTime binding where DBNull in the cell corresponds to an unchecked picker. A
        /// FormatException reported on BindingComplete is shown through the message service
        /// together with binding.FormatString.
        /// </summary>
        private Binding DateTimeBinding(string columnName)
        {
            Binding binding = new Binding("Value", bindingSource, columnName, true);
            binding.DataSourceNullValue = DBNull.Value;
            binding.FormattingEnabled = true;
            binding.Format += new ConvertEventHandler(DateTime_Format);
            binding.Parse += new ConvertEventHandler(DateTime_Parse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            // The anonymous handler captures the local binding variable, so the message shows the
            // FormatString of this binding.
            binding.BindingComplete += delegate(object sender, BindingCompleteEventArgs e) { 
                if (e.Exception is System.FormatException)
                    this.ims.ShowErrorDialog("Wrong formating, should be :" + binding.FormatString);
            };

            return binding;
        }

        /// <summary>
        /// Same pattern as DateTimeBinding, but with a FormatString set and conversion through the
        /// provider's MySqlDateTime handlers.
        /// </summary>
        private Binding MySqlDateTimeBinding(string columnName)
        {
            Binding binding = new Binding("Value", bindingSource, columnName, true);
            binding.DataSourceNullValue = DBNull.Value;
            binding.FormatString = "dd.MM.yyyy hh:mm:ss";
            binding.Format += new ConvertEventHandler(MySqlDateTime_Format);
            binding.Parse += new ConvertEventHandler(MySqlDateTime_Parse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            binding.BindingComplete += delegate(object sender, BindingCompleteEventArgs e)
            {
                if (e.Exception is System.FormatException)
                    this.ims.ShowErrorDialog("Wrong formating, should be :" + binding.FormatString);
            };

            return binding;
        }

        /// <summary>
        /// Unlike the two date bindings, this one has no BindingComplete handler, so format errors
        /// are not shown through the message service.
        /// </summary>
        private Binding TimeBinding(string columnName)
        {
            Binding binding = new Binding("Value", bindingSource, columnName, true);
            binding.FormatString = "HH:mm.ss";
            binding.DataSourceNullValue = DBNull.Value;
            binding.Format += new ConvertEventHandler(Time_Format);
            binding.Parse += new ConvertEventHandler(Time_Parse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return binding;
        }

        #endregion

        #region Binding based Eventhandlers

        /// <summary>
        /// Leaves e.Value untouched, so the binding's own conversion applies.
        /// </summary>
        private void bind_Parse(object sender, ConvertEventArgs e)
        {
        }

        /// <summary>
        /// Leaves e.Value untouched, so the check box gets the cell value through default
        /// conversion.
        /// </summary>
        private void bind_Format(object sender, ConvertEventArgs e)
        {
        }

        /// <summary>
        /// Leaves e.Value untouched, so the text box shows the default string form of the cell.
        /// </summary>
        private void bind_TextFormat(object sender, ConvertEventArgs e)
        {
        }

        /// <summary>
        /// Parses the text for the desired type and discards the result, leaving e.Value as it is.
        /// A parse failure, or a null value, throws here and is shown through the message service.
        /// </summary>
        private void bind_NumberParse(object sender, ConvertEventArgs e)
        {
            try
            {
                if (e.DesiredType == SystemTypeUtil.intType)
                {
                    int.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.doubleType)
                {
                    double.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.decimalType)
                {
                    decimal.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.floatType)
                {
                    float.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.shortType)
                {
                    short.Parse(e.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Leaves e.Value untouched, so numbers appear in their default string form.
        /// </summary>
        private void bind_NumberFormat(object sender, ConvertEventArgs e)
        {
        }

        private void bind_DateTimeFormat(object sender, ConvertEventArgs e)
        {
        }

        private void bind_CheckBoxFormat(object sender, ConvertEventArgs e)
        {
        }

        /// <summary>
        /// Reads the picker's check box: unchecked writes DBNull to the cell, checked converts the
        /// value to DateTime. Boxing a DateTime? with a value yields a boxed DateTime.
        /// </summary>
        private void DateTime_Parse(object sender, ConvertEventArgs e)
        {
            Binding bind = sender as Binding;
            if (bind != null)
            {
                DateTimePicker dt = bind.Control as DateTimePicker; 
                if (dt != null)
                {
                    if (!dt.Checked)
                    {
                        dt.ShowCheckBox = true;
                        dt.Checked = false;
                        e.Value = DBNull.Value;
                    }
                    else
                    {
                        DateTime a = Convert.ToDateTime(e.Value);
                        e.Value = (DateTime?)a;
                    }
                }
            }
        }

        /// <summary>
        /// Same check-box rule as DateTime_Parse, but a checked picker stores only the TimeOfDay,
        /// which suits a TimeSpan column. The cast assumes e.Value is a DateTime.
        /// </summary>
        private void Time_Parse(object sender, ConvertEventArgs e)
        {
            Binding bind = sender as Binding;
            if (bind != null)
            {
                DateTimePicker dt = bind.Control as DateTimePicker;
                if (dt != null)
                {
                    if (!dt.Checked)
                    {
                        dt.ShowCheckBox = true;
                        dt.Checked = false;
                        e.Value = DBNull.Value;
                    }
                    else
                    {
                        DateTime a = (DateTime)e.Value;
                        e.Value = a.TimeOfDay;
                    }
                }
            }
        }

        /// <summary>
        /// A picker cannot hold null, so a null or DBNull cell unchecks the box and feeds the
        /// picker its own current value. A real value checks the box. Both branches turn
        /// ShowCheckBox on.
        /// </summary>
        private void DateTime_Format(object sender, ConvertEventArgs e)
        {
            Binding bind = sender as Binding;
            if (bind != null)
            {
                DateTimePicker dt = bind.Control as DateTimePicker;
                if (dt != null)
                {
                    if (e.Value == null || e.Value == DBNull.Value)
                    {
                        dt.ShowCheckBox = true;
                        dt.Checked = false;
                        e.Value = dt.Value;
                    }
                    else
                    {
                        dt.ShowCheckBox = true;
                        dt.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// A null cell unchecks the box and displays the picker's current time as text.
        /// </summary>
        private void Time_Format(object sender, ConvertEventArgs e)
        {
            Binding bind = sender as Binding;
            if (bind != null)
            {
                DateTimePicker dt = bind.Control as DateTimePicker;
                if (dt != null)
                {
                    if (e.Value == null || e.Value == DBNull.Value)
                    {
                        dt.ShowCheckBox = true;
                        dt.Checked = false;
                        e.Value = dt.Value.ToLongTimeString();
                    }
                    else
                    {
                        // A non-null value is left in e.Value as it is; only the check box state
                        // changes.
                        dt.ShowCheckBox = true;
                        dt.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// A null cell unchecks the box and passes the picker's current value through
        /// dataProvider.ConvertDateTime. Exceptions are shown in a MessageBox instead of reaching
        /// the binding.
        /// </summary>
        private void MySqlDateTime_Format(object sender, ConvertEventArgs e)
        {
            try
            {

                Binding bind = sender as Binding;
                if (bind != null)
                {
                    DateTimePicker dt = bind.Control as DateTimePicker;
                    if (dt != null)
                    {
                        if (e.Value == null || e.Value == DBNull.Value)
                        {
                            dt.ShowCheckBox = true;
                            dt.Checked = false;
                            e.Value = dataProvider.ConvertDateTime(dt.Value);
                        }
                        else
                        {
                            dt.ShowCheckBox = true;
                            dt.Checked = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message);
            }

            
        }

        /// <summary>
        /// A checked picker value is converted to DateTime and then through the provider into the
        /// value stored in the column; unchecked stores DBNull. Errors are shown in a MessageBox.
        /// </summary>
        private void MySqlDateTime_Parse(object sender, ConvertEventArgs e)
        {
            try
            {

                Binding bind = sender as Binding;
                if (bind != null)
                {
                    DateTimePicker dt = bind.Control as DateTimePicker;
                    if (dt != null)
                    {
                        if (!dt.Checked)
                        {
                            dt.ShowCheckBox = true;
                            dt.Checked = false;
                            e.Value = DBNull.Value;
                        }
                        else
                        {
                            DateTime a = Convert.ToDateTime(e.Value);
                            e.Value = dataProvider.ConvertDateTime(a);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message);
            }
            
        }


        #endregion
        
        #region Methods

        
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            bindingSource.MoveNext();
        }

        /// <summary>
        /// Both the toolbar "Save Changes" button and the bottom button route here. forceSave =
        /// true saves without asking.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveCurrentChanges(true);
        }

        /// <summary>
        /// Commits pending edits on the row at lastPosition and calls SaveChanges only if that row
        /// is no longer Unchanged. For example, edit row 2 and click Next: lastPosition is 2, the
        /// row is Modified, so the user is asked.
        /// </summary>
        private void SaveLastChanges()
        {
            DataRow current = dataTable.Rows[lastPosition];
            current.EndEdit();

            if (current.RowState != DataRowState.Unchanged)
            {
                SaveChanges(false, lastPosition);
            }
        }

        private void SaveCurrentChanges(bool forceSave)
        {
            SaveChanges(forceSave, bindingSource.Position);
        }

        /// <summary>
        /// With forceSave, the row is saved whatever its RowState. Otherwise the user is asked only
        /// for a changed row, and answering No skips the save. EndEdit runs first so pending edits
        /// count. Provider errors go to the error dialog.
        /// </summary>
        private void SaveChanges(bool forceSave, int position)
        {
            try
            {
                bool save = forceSave;

                DataRow current = dataTable.Rows[position];
                current.EndEdit();

                if (!forceSave && current.RowState != DataRowState.Unchanged)
                {
                    Cymevio.Common.Framework.Data.NMessageBoxResult result = ims.ShowQuestionDialog("Last data has been changed. Do you want to save the changes?");
                    if (result == Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                    {
                        save = true;
                    }
                }
                if (save)
                {
                    // The whole table and the single row are passed to the provider together with
                    // the adapter id given to Init.
                    dataProvider.UpdateData(dataTable, current, adapterId);
                    dataHasChanged = false;
                    ims.ShowInfoDialog("Changes are successfully saved.");
                }
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// AddNew moves the position to the new row. EndEdit then commits it to the table, so the
        /// navigator count increases straight away.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            bindingSource.AddNew();
            bindingSource.EndEdit();
        }

        /// <summary>
        /// Asks for confirmation, then removes the current row. For a row loaded from the database,
        /// removal only marks it Deleted and it stays in Rows, so the lookup by the earlier index
        /// finds it for UpdateData.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DialogResult resDel = DevComponents.DotNetBar.MessageBoxEx.Show(this, "Are you sure you want to delete this record?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (resDel == DialogResult.Yes)
            {
                try
                {
                    int removedIndex = bindingSource.Position;
                    bindingSource.RemoveCurrent();
                    DataRow row = dataTable.Rows[removedIndex];
                    row.EndEdit();

                    dataProvider.UpdateData(dataTable, row, adapterId);
                    ims.ShowInfoDialog("Data successfully deleted from " + dataTable.TableName);
                }
                catch (Exception exc)
                {
                    ims.ShowErrorDialog(exc);
                }
            }
        }

        private void imageEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenImageEditor();
        }

        private void textEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenTextEditor();
        }

         /// <summary>
         /// Closing offers to save the current row if it has changed, then detaches the DataError
         /// handler.
         /// </summary>
         private void DataEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveCurrentChanges(false);
            bindingSource.DataError -= new BindingManagerDataErrorEventHandler(bindingSource_DataError);
        }

         /// <summary>
         /// BindingNavigator attaches its own move handler when MoveNextItem is assigned in
         /// InitializeComponent, before this Click handler is added. So the position has already
         /// moved when this runs, and lastPosition is the row just left.
         /// </summary>
         private void bindingNavigatorMoveNextItem_Click(object sender, EventArgs e)
         {
             initShield = true;
             SaveLastChanges();
         }

         private void bindingNavigatorMoveLastItem_Click(object sender, EventArgs e)
         {
             initShield = true;
             SaveLastChanges();
         }

         private void bindingNavigatorMovePreviousItem_Click(object sender, EventArgs e)
         {
             initShield = true;
             SaveLastChanges();
         }

         private void bindingNavigatorMoveFirstItem_Click(object sender, EventArgs e)
         {
             initShield = true;
             SaveLastChanges();
         }

         /// <summary>
         /// Enter closes the form and Ctrl+S forces a save. KeyData must equal Control|S exactly,
         /// so extra modifiers do not match. The tab control's KeyDown is wired here too.
         /// </summary>
         private void DataEditorForm_KeyDown(object sender, KeyEventArgs e)
         {
             if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
             {
                 btnClose_Click(sender, e);
             }
             else if (e.KeyData == (Keys.Control | Keys.S))
             {
                 SaveCurrentChanges(true);
             }

             
         }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the components container, which holds the navigator and the context menu; the
        /// base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds only the fixed layout. The navigator's AddNewItem and DeleteItem are null, so
        /// tsbNew and tsbDelete go through this form's own handlers, which confirm deletes and save
        /// to the database.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataEditorForm));
            bindingNavigator = new BindingNavigator(components);
            bindingNavigatorCountItem = new ToolStripLabel();
            bindingNavigatorMoveFirstItem = new ToolStripButton();
            bindingNavigatorMovePreviousItem = new ToolStripButton();
            bindingNavigatorSeparator = new ToolStripSeparator();
            bindingNavigatorPositionItem = new ToolStripTextBox();
            bindingNavigatorSeparator1 = new ToolStripSeparator();
            bindingNavigatorMoveNextItem = new ToolStripButton();
            bindingNavigatorMoveLastItem = new ToolStripButton();
            bindingNavigatorSeparator2 = new ToolStripSeparator();
            tsbNew = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            tsbDelete = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            tsbSave = new ToolStripButton();
            btnClose = new DevComponents.DotNetBar.ButtonX();
            cmsBLOBEditor = new ContextMenuStrip(components);
            imageEditorToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            textEditorToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            addFileToolStripMenuItem = new ToolStripMenuItem();
            tabControl1 = new TabControl();
            lineSperator1 = new LineSperator();
            buttonX1 = new DevComponents.DotNetBar.ButtonX();
            ((ISupportInitialize)bindingNavigator).BeginInit();
            bindingNavigator.SuspendLayout();
            cmsBLOBEditor.SuspendLayout();
            SuspendLayout();

            // bindingNavigator
            bindingNavigator.AddNewItem = null;
            bindingNavigator.CountItem = bindingNavigatorCountItem;
            bindingNavigator.DeleteItem = null;
            bindingNavigator.GripStyle = ToolStripGripStyle.Hidden;
            bindingNavigator.Items.AddRange(new ToolStripItem[] {
                bindingNavigatorMoveFirstItem,
                bindingNavigatorMovePreviousItem,
                bindingNavigatorSeparator,
                bindingNavigatorPositionItem,
                bindingNavigatorCountItem,
                bindingNavigatorSeparator1,
                bindingNavigatorMoveNextItem,
                bindingNavigatorMoveLastItem,
                bindingNavigatorSeparator2,
                tsbNew,
                toolStripSeparator2,
                tsbDelete,
                toolStripSeparator1,
                tsbSave});
            bindingNavigator.Location = new Point(0, 0);
            bindingNavigator.MoveFirstItem = bindingNavigatorMoveFirstItem;
            bindingNavigator.MoveLastItem = bindingNavigatorMoveLastItem;
            bindingNavigator.MoveNextItem = bindingNavigatorMoveNextItem;
            bindingNavigator.MovePreviousItem = bindingNavigatorMovePreviousItem;
            bindingNavigator.Name = "bindingNavigator";
            bindingNavigator.PositionItem = bindingNavigatorPositionItem;
            bindingNavigator.RenderMode = ToolStripRenderMode.Professional;
            bindingNavigator.Size = new Size(817, 25);
            bindingNavigator.TabIndex = 0;
            bindingNavigator.Text = "bindingNavigator1";

            // bindingNavigatorCountItem
            bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            bindingNavigatorCountItem.Size = new Size(36, 22);
            bindingNavigatorCountItem.Text = "of {0}";
            bindingNavigatorCountItem.ToolTipText = "Total number of items";

            // bindingNavigatorMoveFirstItem
            bindingNavigatorMoveFirstItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            bindingNavigatorMoveFirstItem.Image = (Image)resources.GetObject("bindingNavigatorMoveFirstItem.Image");
            bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMoveFirstItem.Size = new Size(23, 22);
            bindingNavigatorMoveFirstItem.Text = "Move first";
            bindingNavigatorMoveFirstItem.Click += new EventHandler(bindingNavigatorMoveFirstItem_Click);

            // bindingNavigatorMovePreviousItem
            bindingNavigatorMovePreviousItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            bindingNavigatorMovePreviousItem.Image = (Image)resources.GetObject("bindingNavigatorMovePreviousItem.Image");
            bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMovePreviousItem.Size = new Size(23, 22);
            bindingNavigatorMovePreviousItem.Text = "Move previous";
            bindingNavigatorMovePreviousItem.Click += new EventHandler(bindingNavigatorMovePreviousItem_Click);

            // bindingNavigatorSeparator
            bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            bindingNavigatorSeparator.Size = new Size(6, 25);

            // bindingNavigatorPositionItem
            bindingNavigatorPositionItem.AccessibleName = "Position";
            bindingNavigatorPositionItem.AutoSize = false;
            bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            bindingNavigatorPositionItem.Size = new Size(50, 21);
            bindingNavigatorPositionItem.Text = "0";
            bindingNavigatorPositionItem.ToolTipText = "Current position";

            // bindingNavigatorSeparator1
            bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            bindingNavigatorSeparator1.Size = new Size(6, 25);

            // bindingNavigatorMoveNextItem
            bindingNavigatorMoveNextItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            bindingNavigatorMoveNextItem.Image = (Image)resources.GetObject("bindingNavigatorMoveNextItem.Image");
            bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMoveNextItem.Size = new Size(23, 22);
            bindingNavigatorMoveNextItem.Text = "Move next";
            bindingNavigatorMoveNextItem.Click += new EventHandler(bindingNavigatorMoveNextItem_Click);

            // bindingNavigatorMoveLastItem
            bindingNavigatorMoveLastItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            bindingNavigatorMoveLastItem.Image = (Image)resources.GetObject("bindingNavigatorMoveLastItem.Image");
            bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            bindingNavigatorMoveLastItem.Size = new Size(23, 22);
            bindingNavigatorMoveLastItem.Text = "Move last";
            bindingNavigatorMoveLastItem.Click += new EventHandler(bindingNavigatorMoveLastItem_Click);

            // bindingNavigatorSeparator2
            bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            bindingNavigatorSeparator2.Size = new Size(6, 25);

            // tsbNew
            tsbNew.Image = Cymevio.Database.Shared.Win.Images.newdocumenths;
            tsbNew.ImageTransparentColor = Color.Magenta;
            tsbNew.Name = "tsbNew";
            tsbNew.Size = new Size(48, 22);
            tsbNew.Text = "&New";
            tsbNew.Click += new EventHandler(btnNew_Click);

            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);

            // tsbDelete
            tsbDelete.Image = Cymevio.Database.Shared.Win.Images.delete_16;
            tsbDelete.ImageTransparentColor = Color.Magenta;
            tsbDelete.Name = "tsbDelete";
            tsbDelete.Size = new Size(58, 22);
            tsbDelete.Text = "Delete";
            tsbDelete.Click += new EventHandler(btnDelete_Click);

            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);

            // tsbSave
            tsbSave.Image = Cymevio.Database.Shared.Win.Images.save;
            tsbSave.ImageTransparentColor = Color.Magenta;
            tsbSave.Name = "tsbSave";
            tsbSave.Size = new Size(96, 22);
            tsbSave.Text = "&Save Changes";
            tsbSave.Click += new EventHandler(btnSave_Click);

            // btnClose
            btnClose.AccessibleRole = AccessibleRole.PushButton;
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(719, 588);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(94, 30);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.Click += new EventHandler(btnClose_Click);

            // cmsBLOBEditor
            cmsBLOBEditor.Items.AddRange(new ToolStripItem[] {
                imageEditorToolStripMenuItem,
                toolStripSeparator3,
                textEditorToolStripMenuItem,
                toolStripSeparator4,
                addFileToolStripMenuItem});
            cmsBLOBEditor.Name = "cmsEditor";
            cmsBLOBEditor.Size = new Size(159, 82);

            // imageEditorToolStripMenuItem
            imageEditorToolStripMenuItem.Name = "imageEditorToolStripMenuItem";
            imageEditorToolStripMenuItem.Size = new Size(158, 22);
            imageEditorToolStripMenuItem.Text = "Image Editor...";
            imageEditorToolStripMenuItem.Click += new EventHandler(imageEditorToolStripMenuItem_Click);

            // toolStripSeparator3
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(155, 6);

            // textEditorToolStripMenuItem
            textEditorToolStripMenuItem.Name = "textEditorToolStripMenuItem";
            textEditorToolStripMenuItem.Size = new Size(158, 22);
            textEditorToolStripMenuItem.Text = "Text Editor...";
            textEditorToolStripMenuItem.Click += new EventHandler(textEditorToolStripMenuItem_Click);

            // toolStripSeparator4
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(155, 6);

            // addFileToolStripMenuItem
            addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            addFileToolStripMenuItem.Size = new Size(158, 22);
            addFileToolStripMenuItem.Text = "Add File...";
            addFileToolStripMenuItem.Click += new EventHandler(addFileToolStripMenuItem_Click);

            // tabControl1
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl1.Location = new Point(1, 28);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(817, 542);
            tabControl1.TabIndex = 1;
            tabControl1.KeyDown += new KeyEventHandler(DataEditorForm_KeyDown);

            // lineSperator1
            lineSperator1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lineSperator1.Location = new Point(0, 580);
            lineSperator1.MaximumSize = new Size(2000, 2);
            lineSperator1.MinimumSize = new Size(0, 2);
            lineSperator1.Name = "lineSperator1";
            lineSperator1.Size = new Size(817, 2);
            lineSperator1.TabIndex = 7;

            // buttonX1
            buttonX1.AccessibleRole = AccessibleRole.PushButton;
            buttonX1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonX1.Image = Cymevio.Database.Shared.Win.Images.save;
            buttonX1.Location = new Point(590, 588);
            buttonX1.Name = "buttonX1";
            buttonX1.Size = new Size(113, 30);
            buttonX1.TabIndex = 8;
            buttonX1.Text = "Save Changes";
            buttonX1.Click += new EventHandler(btnSave_Click);

            // DataEditorForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(817, 623);
            Controls.Add(buttonX1);
            Controls.Add(lineSperator1);
            Controls.Add(tabControl1);
            Controls.Add(bindingNavigator);
            Controls.Add(btnClose);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(600, 500);
            Name = "DataEditorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Data Editor";
            FormClosing += new FormClosingEventHandler(DataEditorForm_FormClosing);
            KeyDown += new KeyEventHandler(DataEditorForm_KeyDown);
            ((ISupportInitialize)bindingNavigator).EndInit();
            bindingNavigator.ResumeLayout(false);
            bindingNavigator.PerformLayout();
            cmsBLOBEditor.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }

}
