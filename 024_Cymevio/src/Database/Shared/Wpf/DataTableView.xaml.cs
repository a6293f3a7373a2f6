/*
 * User control that edits a DataTable in a DataGrid. InitData makes the table the grid's data
 * context, the AutoGeneratingColumn handler swaps each string, numeric or byte-array column for a
 * template column, and lost-focus handlers on the template text boxes write typed values back into
 * the current row. Those handlers find the DataColumn by the grid column's header text, so each
 * header must stay equal to the table's column name. A failed write shows a message box and keeps
 * keyboard focus in the text box.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;

using Cymevio.Common.Gui;

namespace Cymevio.Database.Shared.Wpf
{
    /// <summary>
    /// Interaction logic for DataTableView.xaml
    /// </summary>
    public partial class DataTableView : UserControl
    {
		/// <summary>
		/// Holds the table passed to InitData; null until then.
		/// </summary>
		private DataTable _dataTable;
	
		/// <summary>
		/// ctor
		/// </summary>
        public DataTableView()
        {
            InitializeComponent();
        }

		/// <summary>
		/// initData
		/// </summary>
		/// <param name="table"></param>
		public void InitData(DataTable table)
		{
			// The property only keeps the reference; the edit handlers reach the table through the
			// grid's current row, not through this field.
			this.DataTable = table;
			dataGrid.DataContext = table;
		}


		/// <summary>
		/// Converts a image and to a byte array.
		/// </summary>
		/// <param name="imageC"></param>
		/// <returns></returns>
		public Byte[] getJPGFromImageControl(BitmapImage imageC)
		{
			MemoryStream memStream = new MemoryStream();
			JpegBitmapEncoder encoder = new JpegBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(imageC));
			encoder.Save(memStream);
			return memStream.GetBuffer();
		}

        #region properties
		public DataTable DataTable
		{
			get { return _dataTable; }
			set { _dataTable = value; }
		}

        #endregion

        #region event handlers

		private void DataGrid_OnAutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs dgea)
		{
            if (dgea.PropertyType == typeof(System.String))
            {
                // FindResource throws when the key is missing, so StringDataTemplate,
                // NumericDataTemplate and ImageDataTemplate must be defined in the grid's
                // resources or above.
                DataTemplate cellTemplate = (DataTemplate)dataGrid.FindResource("StringDataTemplate");
                CustomDataGridTemplateColumn col = new CustomDataGridTemplateColumn();
                col.Header = dgea.PropertyName;
                col.MinWidth = 50;
                col.CellTemplate = cellTemplate;
                col.CellEditingTemplate = cellTemplate;
                col.ColumnName = dgea.PropertyName;
                // The header is the property name so the lost-focus handlers can look up the
                // DataColumn by header text.
                dgea.Column.Header = dgea.PropertyName;
                dgea.Column = col;
            }
            else if (dgea.PropertyType == typeof(System.Int32)
                || dgea.PropertyType == typeof(System.Double)
                || dgea.PropertyType == typeof(System.Int64)
                || dgea.PropertyType == typeof(System.Int16)
                || dgea.PropertyType == typeof(System.Decimal)
                || dgea.PropertyType == typeof(System.Single)
                || dgea.PropertyType == typeof(float))
            {
                // All listed numeric types share one template; tbNumeric_PreviewLostKeyboardFocus
                // picks the parser from the column's DataType.
                DataTemplate cellTemplate = (DataTemplate)dataGrid.FindResource("NumericDataTemplate");
                CustomDataGridTemplateColumn col = new CustomDataGridTemplateColumn();
                col.Header = dgea.PropertyName;
                col.CellTemplate = cellTemplate;
                col.CellEditingTemplate = cellTemplate;
                col.ColumnName = dgea.PropertyName;
                dgea.Column.Header = dgea.PropertyName;
                dgea.Column = col;
            }
            else if (dgea.PropertyType == typeof(Byte[]))
            {
                // Byte-array columns get the image template and no header text.
                CustomDataGridTemplateColumn col = new CustomDataGridTemplateColumn();
                col.CellTemplate = (DataTemplate)dataGrid.FindResource("ImageDataTemplate");
                col.CellEditingTemplate = (DataTemplate)dataGrid.FindResource("ImageDataTemplate");
                col.ColumnName = dgea.PropertyName;
                dgea.Column = col;
            }
		}

        /// <summary>
        /// showErrorDialog
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrorDialog(string msg)
        {
            MessageBox.Show(msg);
        }

        private void tbString_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            string val = "";
            try
            {
                TextBox tb = (TextBox)sender;
                DataGridRow dgr = tb.Tag as DataGridRow;
                // Uses the grid's current cell rather than the sender's row, so the text lands in
                // whichever row and column the grid marks as current.
                DataGridCellInfo dgci = dataGrid.CurrentCell;
                DataRowView selectedRow = dataGrid.CurrentCell.Item as DataRowView;
                DataRow dr = selectedRow.Row;
                DataColumn dc = dr.Table.Columns[dgci.Column.Header.ToString()];
                val = tb.Text;
                dr[dc] = val;
            }
            catch (Exception ex)
            {
                String msg = "Could not convert the " + val + " to data type:String. Message:" + ex.Message;
                ShowErrorDialog(msg);
                // Handling PreviewLostKeyboardFocus cancels the focus change, so the user stays in
                // the box with the rejected text.
                e.Handled = true;
            }				
		}

        private void btnExpand_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // Assumes the button's logical parent is a StackPanel; any other parent makes the cast
            // throw.
            StackPanel sp = (StackPanel)btn.Parent;
            sp.Width = this.Width;
            sp.Height = this.Height;
        }

		private void tbNumeric_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			DataGridRow dgr = tb.Tag as DataGridRow;
			DataGridCellInfo dgci = dataGrid.CurrentCell;
			DataRowView selectedRow = dataGrid.CurrentCell.Item as DataRowView;
			// Without a current DataRowView or column there is nothing to write to, so focus is
			// allowed to leave.
			if (selectedRow == null || dgci.Column == null)
			{
				return;
			}
			DataRow dr = selectedRow.Row;
			DataColumn dc = dr.Table.Columns[dgci.Column.Header.ToString()];
			string val = tb.Text;
			// Empty text leaves the stored value unchanged instead of failing to parse.
			if (val == string.Empty)
			{
				return;
			}
			try
			{
				// Parse uses the current culture; e.g. "12a" in an Int32 column throws
				// FormatException and goes to the catch. A column type not listed here is left
				// untouched with no message.
				if (dc.DataType == typeof(System.Int32))
				{
					dr[dc] = Int32.Parse(val);
				}
				else if (dc.DataType == typeof(System.Double))
				{
					dr[dc] = Double.Parse(val);
				}
				else if (dc.DataType == typeof(System.Decimal))
				{
					dr[dc] = Decimal.Parse(val);
				}
				else if (dc.DataType == typeof(System.Int64))
				{
					dr[dc] = Int64.Parse(val);
				}
				else if (dc.DataType == typeof(System.Int16))
				{
					dr[dc] = Int16.Parse(val);
				}
				else if (dc.DataType == typeof(float))
				{
					dr[dc] = float.Parse(val);
				}
				else if (dc.DataType == typeof(System.Single))
				{
					dr[dc] = Single.Parse(val);
				}
			}
			catch (Exception ex)
			{
				String msg = "Could not convert the " + val + " to data type:" + dc.DataType + " Message:" + ex.Message;
				ShowErrorDialog(msg);
				e.Handled = true;
			}
		}

		private void btnImgLoad_Click(object sender, RoutedEventArgs e)
		{
			string FilterFileName = "All files (*.*)|*.*";
			string[] files = new string[0];

			if (files.Length > 0)
			{
				string path = files[0];
				Byte[] bnData = File.ReadAllBytes(path);
				Button btn = (Button)sender;
				DataGridRow dgr = btn.Tag as DataGridRow;
				DataGridCellInfo dgci = dataGrid.CurrentCell;
				DataRowView selectedRow = dataGrid.CurrentCell.Item as DataRowView;
				DataRow dr = selectedRow.Row;
				DataColumn dc = dr.Table.Columns[dgci.Column.Header.ToString()];
				dr[dc] = bnData;
			}
		}

		private void btnImgSave_Click(object sender, RoutedEventArgs e)
		{

		}
		#endregion
    }
}
