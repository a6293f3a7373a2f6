/*
 * Extends the paged grid view for script results. A DataSet is stored together with its provider
 * and description, its table names fill a drop-down, and choosing a name sends that table to the
 * base grid. Any other value goes straight to the base class. The drop-down is visible only when
 * there are two or more tables.
 */
using System.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// A query result in a result tab of a script editor: the grid of the table (or of each table
    /// of a DataSet, chosen in the table list).
    /// </summary>
    public class OutputDataView : TableDataView
    {
        private readonly System.Windows.Forms.ComboBox cboxTables = new System.Windows.Forms.ComboBox();
        private DataSet dataSet;
        private DatabaseProvider dataProvider;
        private string dataDescription;

        public OutputDataView()
        {
            cboxTables.Dock = System.Windows.Forms.DockStyle.Top;
            cboxTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboxTables.Visible = false;
            // The handler reads the dataSet, dataDescription and dataProvider fields, so
            // PopulateData sets them before it selects an index. Calling the base DataTable
            // overload here does not re-enter this override.
            cboxTables.SelectedIndexChanged += (s, e) =>
                base.PopulateData(dataSet.Tables[cboxTables.SelectedIndex], dataDescription, dataProvider);
            Controls.Add(cboxTables);
        }

        public void InitControl(IFrameworkServiceProvider serviceProvider)
        {
            ifsp = serviceProvider;
            ims = serviceProvider.GetService<IMessageService>();
        }

        public override void PopulateData(object value, string description, DatabaseProvider provider)
        {
            var data = value as DataSet;
            if (data == null)
            {
                cboxTables.Visible = false;
                base.PopulateData(value, description, provider);
                return;
            }
            dataSet = data;
            dataProvider = provider;
            dataDescription = description;
            cboxTables.Items.Clear();
            foreach (DataTable table in data.Tables)
                cboxTables.Items.Add(table.TableName);
            // With a single table the list stays hidden, but that table is still shown through the
            // selection below.
            cboxTables.Visible = data.Tables.Count > 1;
            // After the clear, setting index 0 raises SelectedIndexChanged, which shows the first
            // table; an empty DataSet shows nothing.
            if (data.Tables.Count > 0)
                cboxTables.SelectedIndex = 0;
        }
    }
}
