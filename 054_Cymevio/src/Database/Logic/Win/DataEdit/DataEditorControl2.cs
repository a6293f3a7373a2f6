/*
 * Edits the rows of one DataTable through a toolbar navigator, per-type data bindings and BLOB
 * editors, and writes changes back through a DatabaseProvider. Init must run before any save,
 * delete or editor action, because those use the message service, provider, table and adapter id
 * it stores. BindData then attaches the table to the shared BindingSource, which drives the
 * navigator and every binding built here. Navigator buttons save the row that was just left and
 * then ask EditorControl to show the new position, while navigateShield stops calls back into this
 * control from moving the position again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Framework;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;
using Cymevio.Common.Framework;
using Cymevio.Common.SystemX;
using Cymevio.Common;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Shared;

namespace Cymevio.Database.Logic.Win.DataEdit
{
    public partial class DataEditorControl2 : UserControl
    {
        // Create new instance of BindingSource class.
        // Binding navigator uses this object to navigate through the result set.
        readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// Shows question, error and info dialogs; null until Init runs.
        /// </summary>
        private IMessageService ims;
        // DataTable: holds the data to display.
        private DataTable dataTable;
        /// <summary>
        /// Receives every save and delete through UpdateData, together with adapterId, and converts
        /// values for the MySqlDateTime bindings.
        /// </summary>
        private DatabaseProvider dataProvider;

        // Form level variables.
        private int pageCounter;
        private int numberOfItemsOnePage = 20;
        private int numberOfPage = 1;

        /// <summary>
        /// Set by CurrentItemChanged when edits are not shielded, and cleared only after UpdateData
        /// succeeds in SaveChanges.
        /// </summary>
        private bool dataHasChanged;
        /// <summary>
        /// Position before the latest move. SaveLastChanges uses it to find the row that was just
        /// left.
        /// </summary>
        public int lastPosition;
        /// <summary>
        /// Position after the latest move. NavigateToPosition passes it to EditorControl.
        /// </summary>
        public int currentPosition;
        private Guid adapterId;
        private static Font font = new Font("Arial", 8.25f, FontStyle.Bold);
        private static Font fontDateTime = new Font("Times New Roman", 8.25f, FontStyle.Bold);
        private static Color dateTimeColor = Color.Black;
        static AnchorStyles anchStyle = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        /// <summary>
        /// Name of DataTable Column
        /// </summary>
        string columnName = string.Empty;
        /// <summary>
        /// While true, CurrentItemChanged returns at once, so binding and navigation do not mark
        /// the data as changed. Init and each navigator button set it.
        /// </summary>
        bool initShield = false;
        /// <summary>
        /// True only during NavigateToPosition(), so any call back into GoToPosition(int) or
        /// NavigateToPosition(int) made during GoToRow returns without moving the position.
        /// </summary>
        bool navigateShield = false;

        public DataEditorControl2()
        {
            InitializeComponent();

            // The navigator gets its source here, after InitializeComponent has created it, so its
            // count and position items follow bindingSource.
            bindingNavigator.BindingSource = bindingSource;
            bindingSource.DataError += bindingSource_DataError;
            bindingSource.PositionChanged += bindingSource_PositionChanged;
            bindingSource.CurrentItemChanged += bindingSource_CurrentItemChanged;
            bindingSource.CurrentChanged += bindingSource_CurrentChanged;
            
            bindingSource.DataMemberChanged += bindingSource_DataMemberChanged;
            bindingSource.DataSourceChanged += bindingSource_DataSourceChanged;
        }

        private void bindingSource_DataSourceChanged(object sender, EventArgs e)
        {
        }

        private void bindingSource_DataMemberChanged(object sender, EventArgs e)
        {
        }

        private void bindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var r = bindingSource.Current as DataRowView;
        }

        private void bindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            // Edits made while initShield is set do not mark the data as changed.
            if (initShield)
                return;
            var bytes = new byte[100];
            bytes[0] = 1;
            var viewer = new Cymevio.Database.Shared.Win.Visualzer.ByteViewerControl();
            viewer.SetBytes(bytes);
            viewer.Show();
            dataHasChanged = true;
        }

        private void bindingSource_PositionChanged(object sender, EventArgs e)
        {
            // Shifts the pair before reading the new position. Example: moving from 3 to 4 leaves
            // lastPosition 3 and currentPosition 4.
            lastPosition = currentPosition;
            currentPosition = bindingSource.Position;
        }

        private void bindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            // Shows binding and conversion errors to the user instead of throwing them.
            MessageBox.Show(this, e.Exception.Message);
        }

        /// <summary>
        /// Bind Dataset with Controls
        /// </summary>
        /// <param name="data"></param>
        public void BindData(DataTable data)
        {
            // Setting the data source resets the list. Position 0 then selects the first row; on
            // an empty table Position stays -1.
            bindingSource.DataSource = data;
            bindingSource.Position = 0;
        }

        /// <summary>
        /// Only stores references and sets initShield. No binding happens here, so BindData must
        /// still be called to show data.
        /// </summary>
        public void Init(IMessageService ims, DataTable data, DatabaseProvider provider, Guid adapterId, int position)
        {
            this.adapterId = adapterId;
            this.ims = ims;
            dataProvider = provider;
            initShield = true;
            TableLayoutPanel panel = new TableLayoutPanel();
            dataTable = data;
        }

        public void GoToPosition(DataRow row)
        {
            // Shows the given row in the property editor without changing bindingSource.Position.
            propertyDataEditor1.BindData(row);
        }

        public void GoToPosition(int newPosition)
        {
            if (navigateShield)
            {
                return;
            }
            // Setting Position raises PositionChanged, which updates lastPosition and
            // currentPosition.
            bindingSource.Position = newPosition;
        }

        string CutLabelName(string labelName)
        {
            // Names over 100 characters become exactly 100: the first 47, "..." and the last 50.
            // Example: a 120-character name keeps characters 0–46 and 70–119. A name of exactly
            // 100 characters is returned unchanged.
            if (labelName.Length > 100)
            {
                return labelName.Substring(0, 47) + "..." +  labelName.Substring(labelName.Length - 50, 50);
            }
            return labelName;
        }
        /// <summary>
        /// Add a new row to the table
        /// </summary>
        void AddDataRow()
        {
            // Adds the row directly to the table, not through bindingSource, so the current
            // position does not move to the new row.
            DataRow row = dataTable.NewRow();
            dataTable.Rows.Add( row );
        }
        #region BLOB Editor


        void BLOBEdit_Click(object sender, EventArgs e)
        {
            // The button's Tag holds the column name. It is stored in columnName because the
            // context menu handlers shown next read it, not the sender.
            ButtonX btn = sender as ButtonX;
            columnName = (string)btn.Tag;
            cmsBLOBEditor.Show(btn, 5, 5);
        }
        void TextEdit_Click(object sender, EventArgs e)
        {
            ButtonX btn = sender as ButtonX;
            columnName = (string)btn.Tag;
            this.OpenTextEditor();
        }

       

        void OpenImageEditor()
        {
            // An empty list has position -1, so a row is created first and the editor always has a
            // row to write into.
            if(bindingSource.Position == -1)
            {
                AddNewRow();
            }
            // Indexes the table by the binding position, which assumes the bound list is in the
            // same order as the table's rows.
            var row = dataTable.Rows[bindingSource.Position];
            using (var dlg = new ImageEditor())
            {

                dlg.InitData(row[columnName]);
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // A null result leaves the column as it was.
                    if(dlg.ImageData != null)
                        row[columnName] = dlg.ImageData;
                  
                }
            } 
        }

        void OpenTextEditor()
        {
            if(bindingSource.Position == -1)
            {
                AddNewRow();
            }
            var row = dataTable.Rows[bindingSource.Position];
            // True when the column holds byte[], so the text editor knows the value is binary
            // rather than text.
            var o = dataTable.Columns[columnName].DataType == Type.GetType("System.Byte[]");

            using (var dlg = new TextEditor())
            {
                object value = row[columnName];
                dlg.InitData(value, o);
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Binary data takes priority over text. An empty text result leaves the
                        // column unchanged, so this dialog cannot clear a value. EndEdit commits
                        // the change to the row.
                        if (dlg.BLOBData != null)
                        {
                            row[columnName] = dlg.BLOBData;
                            row.EndEdit();
                        }
                        else if (dlg.textValue.Length > 0)
                        {
                            row[columnName] = dlg.textValue;
                            row.EndEdit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from the assignment, such as a type the column does not accept,
                        // are shown to the user and the row keeps its old value.
                        ims.ShowErrorDialog(ex);
                    }

                }
            }
        }
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the editors above: an empty list gets a new row first, and the file's bytes
            // go into the column named by columnName.
            if(bindingSource.Position == -1)
            {
                AddNewRow();
            }
            var row = dataTable.Rows[bindingSource.Position];
            using (var dlg = new FileBrowseForm())
            {

                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {   if(dlg.Data != null)
                        row[columnName] = dlg.Data;
                    
                }
            }
        }

        #endregion
        private Binding GetTextBinding(string columnName)
        {
            // The fourth argument turns on formatting. OnPropertyChanged in both directions below
            // means every keystroke writes to the row and every row change refreshes the control.
            var textBinding = new Binding("Text", bindingSource, columnName,true)
            { FormattingEnabled = true };
            
            textBinding.Format += bind_TextFormat;
            textBinding.Parse += bind_Parse;

            textBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            textBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return textBinding;
        }
        private Binding GetNumberBinding(string columnName)
        {
            // Number text goes through bind_NumberParse, which reports text that cannot be parsed
            // as the column's numeric type.
            var textBinding = new Binding("Text", bindingSource, columnName,true);
            textBinding.Format += bind_NumberFormat;
            textBinding.Parse += bind_NumberParse;

            textBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            textBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return textBinding;

        }

        private Binding GetCheckBoxBinding(string columnName)
        {
            // Binds the control's Checked property, so it fits checkbox-style controls.
            var textBinding = new Binding("Checked", bindingSource, columnName,true);
            textBinding.Format += new ConvertEventHandler(bind_Format);
            textBinding.Parse += new ConvertEventHandler(bind_Parse);
            textBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            textBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return textBinding;
        }

        private Binding DateTimeBinding(string columnName)
        {
            var binding = new Binding("Value", bindingSource, columnName, true);
            // The DateTimePicker cannot handle DBNull. This handles any database null.
            binding.DataSourceNullValue = DBNull.Value;
            binding.FormattingEnabled = true;
            binding.Format += new ConvertEventHandler(DateTime_Format);
            binding.Parse += new ConvertEventHandler(DateTime_Parse);

            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            // A FormatException raised during binding is shown as a dialog that includes the
            // binding's FormatString.
            binding.BindingComplete += (object sender, BindingCompleteEventArgs e) =>
            {
                if (e.Exception is FormatException)
                {
                    ims.ShowErrorDialog("Wrong formating, should be :" + binding.FormatString);
                }
            };
            return binding;
        }

        private Binding MySqlDateTimeBinding(string columnName)
        {
            // Values pass through dataProvider.ConvertDateTime in both directions (see
            // MySqlDateTime_Format and MySqlDateTime_Parse).
            var binding = new Binding("Value", bindingSource, columnName, true);
            binding.DataSourceNullValue = DBNull.Value;
            binding.FormatString = "dd.MM.yyyy hh:mm:ss";
            
            binding.Format += new ConvertEventHandler(MySqlDateTime_Format);
            binding.Parse += new ConvertEventHandler(MySqlDateTime_Parse);

            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            binding.BindingComplete += (object sender, BindingCompleteEventArgs e) =>
            {
                if (e.Exception is FormatException)
                {
                    ims.ShowErrorDialog("Wrong formating, should be :" + binding.FormatString);
                }
            };
            return binding;
        }

        private Binding TimeBinding(string columnName)
        {
            // Time_Parse stores only the time of day, so the row receives a TimeSpan rather than a
            // DateTime.
            var binding = new Binding("Value", bindingSource, columnName,true);
            binding.FormatString = "HH:mm.ss";
            binding.DataSourceNullValue = DBNull.Value;
            binding.Format += new ConvertEventHandler(Time_Format);
            binding.Parse += new ConvertEventHandler(Time_Parse);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            return binding;
        }

        #region Custom Binding
        private void bind_Parse(object sender, ConvertEventArgs e)
        {
        }


        private void bind_Format(object sender, ConvertEventArgs e)
        {
        }

        private void bind_TextFormat(object sender, ConvertEventArgs e)
        {
        }

        /// <summary>
        /// Parses the text as the column's numeric type only to check it. The parsed value is
        /// discarded and e.Value is left as it is. Bad text, such as "12a" for an int column, shows
        /// an error dialog. Types other than the five checked here are not tested.
        /// </summary>
        private void bind_NumberParse(object sender, ConvertEventArgs e)
        {
            try
            {
                if (e.DesiredType == SystemTypeUtil.intType)
                {
                    int i = Int32.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.doubleType)
                {
                    double i = Double.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.decimalType)
                {
                    decimal i = Decimal.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.floatType)
                {
                    float i = float.Parse(e.Value.ToString());
                }
                else if (e.DesiredType == SystemTypeUtil.shortType)
                {
                    short i = short.Parse(e.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void bind_NumberFormat(object sender, ConvertEventArgs e)
        {
        }

        private void bind_DateTimeFormat(object sender, ConvertEventArgs e)
        {
        }

        private void bind_CheckBoxFormat(object sender, ConvertEventArgs e)
        {
        }
        private void DateTime_Parse(object sender, ConvertEventArgs e)
        {
            // Bindings created above set a Binding as sender, and only DateTimePicker controls are
            // handled; any other case leaves e.Value as it is.
            var b = sender as Binding;
            if (b != null)
            {
                var picker = b.Control as DateTimePicker;
                if (picker != null)
                {
                    // An unchecked picker means "no value", so DBNull is written. The checkbox is
                    // kept visible so the user can check it again.
                    if (!picker.Checked)
                    {
                        picker.ShowCheckBox = true;
                        picker.Checked = false;
                        e.Value = DBNull.Value;
                    }
                    else
                    {
                        // Convert.ToDateTime throws if e.Value cannot be converted.
                        DateTime date = Convert.ToDateTime(e.Value);
                        e.Value = date;
                    }

                }
            }
        }

        private void Time_Parse(object sender, ConvertEventArgs e)
        {
            var b = sender as Binding;
            if (b != null)
            {
                var picker = b.Control as DateTimePicker;
                if (picker != null)
                {
                    if (!picker.Checked)
                    {
                        picker.ShowCheckBox = true;
                        picker.Checked = false;
                        e.Value = DBNull.Value;
                    }
                    else
                    {
                        // The cast needs the picker to supply a DateTime. Only TimeOfDay is kept:
                        // 14:30:05 on any date becomes the TimeSpan 14:30:05.
                        var v = (DateTime) e.Value;
                        e.Value = v.TimeOfDay;
                    }
                }
            }
        }

        /// <summary>
        /// A DateTimePicker cannot show DBNull, so null or DBNull is shown as an unchecked picker
        /// holding its current value. DateTime_Parse turns the unchecked state back into DBNull, so
        /// the shown date is never saved.
        /// </summary>
        private void DateTime_Format(object sender, ConvertEventArgs e)
        {
            var b = sender as Binding;
            if (b != null)
            {
                var picker = b.Control as DateTimePicker;
                if (picker != null)
                {   if (((e.Value == null) || (e.Value == DBNull.Value)))
                    {
                        picker.ShowCheckBox = true;
                        picker.Checked = false;
                        e.Value = picker.Value;
                    }
                    else
                    {
                        // A real value checks the box, so a later Parse keeps the date instead of
                        // writing DBNull.
                        picker.ShowCheckBox = true;
                        picker.Checked = true;
                    }
                }
            }
        }

        private void Time_Format(object sender, ConvertEventArgs e)
        {
            var b = sender as Binding;
            if (b != null)
            {
                var picker = b.Control as DateTimePicker;
                if (picker != null)
                {
                    // Same null handling as DateTime_Format. A stored value is passed to the
                    // picker unchanged.
                    if (((e.Value == null) || (e.Value == DBNull.Value)))
                    {
                        picker.ShowCheckBox = true;
                        picker.Checked = false;
                        e.Value = picker.Value;
                    }
                    else
                    {
                        picker.ShowCheckBox = true;
                        picker.Checked = true;
                    }
                }
            }
        }

        private void MySqlDateTime_Format(object sender, ConvertEventArgs e)
        {
            try
            {
                var b = sender as Binding;
                if (b != null)
                {
                    var picker = b.Control as DateTimePicker;
                    if (picker != null)
                    {
                        if (((e.Value == null) || (e.Value == DBNull.Value)))
                        {
                            picker.ShowCheckBox = true;
                            picker.Checked = false;
                            // For a null value the picker's current date goes through the
                            // provider's converter. The box stays unchecked, so Parse still writes
                            // DBNull.
                            e.Value = dataProvider.ConvertDateTime(picker.Value);
                        }
                        else
                        {
                            picker.ShowCheckBox = true;
                            picker.Checked = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion errors from the provider are shown as a message box, not thrown, so
                // binding continues.
                MessageBox.Show(this, ex.Message);
            }
        }

        private void MySqlDateTime_Parse(object sender, ConvertEventArgs e)
        {
            try
            {
                var b = sender as Binding;
                if (b != null)
                {
                    var picker = b.Control as DateTimePicker;
                    if (picker != null)
                    {
                        // Same rule as DateTime_Parse, but a checked value goes through the
                        // provider's converter before it reaches the row.
                        if (picker.Checked != true)
                        {
                            picker.ShowCheckBox = true;
                            picker.Checked = false;
                            e.Value = DBNull.Value;
                        }
                        else
                        {
                            DateTime date = Convert.ToDateTime(e.Value);
                            e.Value = dataProvider.ConvertDateTime(date);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
        #endregion


        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {   bindingSource.MoveNext();
        }

        public void btnSave_Click(object sender, EventArgs e)
        {
            // forceSave true writes the whole table without asking.
            SaveCurrentChanges(true);
        }

        void SaveLastChanges()
        {
            // Uses lastPosition, the row that was just left. EndEdit commits its pending edits so
            // RowState shows whether anything changed. Only then does SaveChanges run, which asks
            // first.
            var currentRow = dataTable.Rows[lastPosition];
            
            currentRow.EndEdit();
            if (currentRow.RowState != DataRowState.Unchanged)
            {
                SaveChanges(false, lastPosition);
            }
            
        }
        public void SaveCurrentChanges(bool forceSave)
        {
            // The position is passed on, but SaveChanges does not read it; it always saves the
            // whole table.
            SaveChanges(forceSave, bindingSource.Position);
        }

        void SaveChanges(bool forceSave, int position)
        {
            try
            {
                var s = forceSave;

                // Every row gets EndEdit, so pending edits count as changes. With forceSave false,
                // the first changed row triggers a single question. Yes sets s and saves. Any
                // other answer stops the loop and nothing is saved. Example: rows 0–2 with row 1
                // modified and the answer No means UpdateData is not called and dataHasChanged
                // keeps its value.
                foreach (DataRow row in dataTable.Rows)
                {
                    row.EndEdit();
                   
                    if (!forceSave && row.RowState != DataRowState.Unchanged)
                    {
                        if (ims.ShowQuestionDialog("Data has been changed. Do you want to save the changes?") != Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                            break;
                        s = true;
                        break;
                    }
                }

                if (s)
                {
                    // Sends the whole table with a null row and the adapter id. The provider
                    // decides which rows to write.
                    dataProvider.UpdateData(dataTable, null, this.adapterId);
                    dataHasChanged = false;
                }

            }
            catch (Exception ex)
            {
                // Any failure in EndEdit, the question or UpdateData is shown to the user, and
                // dataHasChanged is not cleared.
                ims.ShowErrorDialog(ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            AddNewRow();
        }

        private void btnCopyRows_Click(object sender, EventArgs e)
        {
        }

        public void AddNewRow()
        {
            // AddNew moves the position to the new item. EndEdit then commits it to the table at
            // once, so the row exists before an editor writes into it or navigation moves away.
            bindingSource.AddNew();
            bindingSource.EndEdit();
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Nothing changes unless the user confirms.
            var dr = MessageBoxEx.Show(this, "Are you sure you want to delete this record?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // The position is read before RemoveCurrent, so pos still refers to the
                    // removed item.
                    var pos = bindingSource.Position;
                    this.bindingSource.RemoveCurrent();
                    var currRow = dataTable.Rows[pos];
                    currRow.EndEdit();
                    // The deleted row and the table go to the provider together with the adapter
                    // id.
                    dataProvider.UpdateData(dataTable, currRow, adapterId);
                    ims.ShowInfoDialog("Data successfully deleted from " + dataTable.TableName);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
        }

        private void imageEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenImageEditor();
        }

        private void textEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenTextEditor();
        }

        private void DataEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // forceSave false asks before saving changed rows. DataError is then unhooked so no
            // error dialogs appear during teardown.
            SaveCurrentChanges(false);
            bindingSource.DataError -= bindingSource_DataError;
        }

        private void DataEditorForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Return)
                this.btnClose_Click(sender, e);
            else if (e.KeyData == (Keys.S | Keys.Control))
            {
                // Ctrl+S saves the whole table without asking.
                SaveCurrentChanges(true);
            }
        }
        private void bindingNavigatorMoveNextItem_Click(object sender, EventArgs e)
        {
            // The navigator's own click handler is attached when MoveNextItem is assigned in
            // InitializeComponent, before this one, so the position has already moved by the time
            // this runs. The handler shields CurrentItemChanged, saves the row that was left, and
            // syncs EditorControl. The other three move buttons follow the same steps.
            this.initShield = true;
            this.SaveLastChanges();
            this.NavigateToPosition();
        }

        private void bindingNavigatorMoveLastItem_Click(object sender, EventArgs e)
        {
            this.initShield = true;
            this.SaveLastChanges();
            this.NavigateToPosition();
        }

        private void bindingNavigatorMovePreviousItem_Click(object sender, EventArgs e)
        {
            this.initShield = true;
            this.SaveLastChanges();
            this.NavigateToPosition();
        }

        private void bindingNavigatorMoveFirstItem_Click(object sender, EventArgs e)
        {
            this.initShield = true;
            this.SaveLastChanges();
            this.NavigateToPosition();
        }
        void NavigateToPosition()
        {
            navigateShield = true;
            // EditorControl is a public field set outside this control; it must be assigned before
            // any navigator button is used.
            this.EditorControl.GoToRow(currentPosition);
            navigateShield = false;
        }

        public void NavigateToPosition(int newPosititon)
        {
            if(navigateShield)
            {
                return;
            }
            // A request for the current position returns at once, so no PositionChanged fires and
            // lastPosition is not overwritten.
            if(bindingNavigator.BindingSource.Position == newPosititon)
            {
                return;
            }
            navigateShield = true;
            // navigateShield is set during the assignment, so a call back into this method from a
            // PositionChanged subscriber returns without moving the position again.
            bindingNavigator.BindingSource.Position = newPosititon;          
            navigateShield = false;
        }
    }
}
