/*
 * A non-modal tool window whose grid shows one row per column of the given table, computed by the
 * static Statistics method. Any exception from it is reported through the message service instead
 * of reaching the caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Settings;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win.Visualizer
{
    /// <summary>
    /// A tool window with the descriptive statistics of each column of a table: the count of
    /// values and, for numeric columns, sum, minimum, maximum, mean and standard deviation.
    /// </summary>
    public class StaVisualizerDialog : Form
    {
        private readonly IMessageService ims;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public StaVisualizerDialog(IMainService mainService, Form owner, IMessageService ims, VisualizerSettings visualizerSettings)
        {
            this.ims = ims;
            Owner = owner;
            Text = "Statistics";
            Size = new Size(700, 400);
            ShowInTaskbar = false;
            Controls.Add(grid);
        }

        public void VisualizeData(DataTable table)
        {
            try
            {
                grid.DataSource = Statistics(table);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public static DataTable Statistics(DataTable table)
        {
            var result = new DataTable("Statistics");
            result.Columns.Add("Column");
            result.Columns.Add("Count", typeof(int));
            foreach (string name in new[] { "Sum", "Min", "Max", "Mean", "StdDev" })
                result.Columns.Add(name, typeof(double));

            foreach (DataColumn col in table.Columns)
            {
                // Null and DBNull cells are dropped, so Count is the number of filled cells, for
                // every column type.
                var values = table.Rows.Cast<DataRow>().Select(r => r[col]).Where(v => v != DBNull.Value && v != null).ToList();
                DataRow row = result.Rows.Add(col.ColumnName, values.Count);
                // TypeCode SByte through Decimal covers the integer, floating-point and decimal
                // types. Boolean, DateTime and string columns keep only Count, with their other
                // cells left DBNull.
                bool numeric = Type.GetTypeCode(col.DataType) >= TypeCode.SByte && Type.GetTypeCode(col.DataType) <= TypeCode.Decimal;
                if (!numeric || values.Count == 0)
                    continue;
                var numbers = values.Select(Convert.ToDouble).ToList();
                double mean = numbers.Average();
                row["Sum"] = numbers.Sum();
                row["Min"] = numbers.Min();
                row["Max"] = numbers.Max();
                row["Mean"] = mean;
                // Population standard deviation, divided by n. Example: values 2, 4, 6 give mean
                // 4, squared deviations 4 + 0 + 4 = 8, 8 / 3 ≈ 2.667, root ≈ 1.633.
                row["StdDev"] = Math.Sqrt(numbers.Sum(n => (n - mean) * (n - mean)) / numbers.Count);
            }
            return result;
        }
    }
}
