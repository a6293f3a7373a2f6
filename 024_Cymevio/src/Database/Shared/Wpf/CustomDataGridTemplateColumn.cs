/*
 * DataGrid template column whose cell template receives the value of one named property of the row
 * item, not the whole row item.
 */
namespace Cymevio.Database.Shared.Wpf
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public class CustomDataGridTemplateColumn : DataGridTemplateColumn
    {
        private string columnName;
        public string ColumnName
        {
            get { return this.columnName; }
            set { this.columnName = value; }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // The base column builds the cell's ContentPresenter from CellTemplate; rebinding its
            // Content to the ColumnName path means a ColumnName of "Age" gives the template the
            // row's Age value.
            var contentPresenter = (ContentPresenter)base.GenerateElement(cell, dataItem);
            BindingOperations.SetBinding(contentPresenter, ContentPresenter.ContentProperty, new Binding(this.ColumnName));
            return contentPresenter;
        }
    }
}
