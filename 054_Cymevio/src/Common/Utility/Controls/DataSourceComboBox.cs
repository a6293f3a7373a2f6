/*
 * Fills a docked, drop-down-only combo box with data-source names taken from DbObjects, as
 * "Module.Name" or just "Name". InitItems can preselect a default by exact text and falls back to
 * the first entry. GetSelectedItem returns the chosen text, with no selection or "None" given back
 * as an empty string.
 */
using System.Collections.Generic;
using System.Windows.Forms;


using Cymevio.Database;
using Cymevio.Database.Objects;

namespace Cymevio.Common.Utility.Controls
{
    public partial class DataSourceComboBox : System.Windows.Forms.UserControl
    {
        public DataSourceComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to selecting the first entry when the default name does not produce a
        /// selection.
        /// </summary>
        public void InitItems(List<DbObject> dataSourceList, string defaultSourceName)
        {
            InitItems(dataSourceList, defaultSourceName, true);
        }

        public void InitItems(List<DbObject> dataSourceList, string defaultSourceName, bool selectFirst)
        {
            foreach (DbObject ds in dataSourceList)
            {
                // Example: module "Sales" and name "Orders" give "Sales.Orders", while an empty
                // module gives "Orders". Items are added without clearing, so calling this again
                // adds the names a second time.
                string sourceName = (ds.ModuleName != "") ? (ds.ModuleName + "." + ds.Name) : ds.Name;
                if (ds.ModuleName == string.Empty)
                {
                    sourceName = ds.Name;
                }
                cbItems.Items.Add(sourceName);
            }

            // defaultSourceName must not be null; an empty string means no default is applied.
            if (defaultSourceName.Length > 0)
            {
                cbItems.SelectedItem = defaultSourceName;
            }

            // If selectFirst is set and nothing is selected after the default is applied, the first entry is selected.
            if (selectFirst && cbItems.SelectedItem == null && cbItems.Items.Count > 0)
            {
               cbItems.SelectedIndex = 0;                
            }
           
        }

        public string GetSelectedItem()
        {
            if (cbItems.SelectedItem == null)
            {
                return string.Empty;
            }
            // The entries are strings, so ToString returns the added name as it is.
            string val = cbItems.SelectedItem.ToString();
            if (val=="None")
            {
                val = string.Empty;
            }
            return val;
        }
    }
}
