/*
 * Settings dialog for a widget showing one project item: two editable combo boxes above the
 * property grid name the item and the data set feeding it, each writing into the component on
 * every text change. Item choices come from the project module matching the component's type, data
 * source choices from DataSets.
 */
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Dashboard.Designer.Dialogs
{
    /// <summary>
    /// Settings of a widget that shows a project item (chart, report, cross table, data set,
    /// script): which item of its module it shows and which data set feeds it, besides the
    /// property grid.
    /// </summary>
    public class CommonSetupDialog : BaseSetupDialog
    {
        private readonly IProjectService ips;
        private readonly ComboBox cbItem = new ComboBox { Dock = DockStyle.Top };
        private readonly ComboBox cbDataSource = new ComboBox { Dock = DockStyle.Top };

        public CommonSetupDialog(IProjectService ips, IDashboardService ids, BaseDComponent comp)
        {
            this.ips = ips;
            var top = new Panel { Dock = DockStyle.Top, Height = 96, Padding = new Padding(4) };
            // Dock-top controls stack from the last added, so this reverse order shows the Item
            // label and box above the Data source label and box.
            top.Controls.Add(cbDataSource);
            top.Controls.Add(new Label { Text = "Data source:", Dock = DockStyle.Top, Height = 18 });
            top.Controls.Add(cbItem);
            top.Controls.Add(new Label { Text = "Item:", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(top);
            // Keeps the grid at index 0, docked last, so it fills between the top and bottom
            // panels.
            Controls.SetChildIndex(top, 1);
            // These handlers write into component, which only InitData sets.
            cbItem.TextChanged += (s, e) => component.Name = cbItem.Text;
            cbDataSource.TextChanged += (s, e) => component.DataSource = cbDataSource.Text;
        }

        public override void InitData(BaseDComponent comp)
        {
            base.InitData(comp);
            Fill(cbItem, ModuleOf(comp));
            Fill(cbDataSource, "DataSets");
            cbItem.Text = comp.Name;
            cbDataSource.Text = comp.DataSource;
        }

        private void Fill(ComboBox box, string moduleName)
        {
            // With no module name or no open project the box gets no choices but stays editable.
            if (string.IsNullOrEmpty(moduleName) || ips == null || ips.Project == null)
                return;
            foreach (DbObject item in ips.Project.GetItems(moduleName, ""))
                box.Items.Add(item.Name);
        }

        private static string ModuleOf(BaseDComponent comp)
        {
            if (comp is ChartDComponent) return "Charts";
            if (comp is ReportDComponent) return "Reports";
            if (comp is PivotTableDComponent) return "OLAP";
            if (comp is DataSetDComponent) return "DataSets";
            return comp.ModuleName;
        }
    }
}
