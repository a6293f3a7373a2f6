/*
 * Lists DbObject items in a checked list, shown by their QualifiedName. PopulateDbObjects replaces
 * the whole list through AddItem, and GetCheckedItems returns the checked entries as DbObjects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Controls
{
    /// <summary>
    /// Check list of database objects (tables, views, collections) for export and import dialogs.
    /// </summary>
    public class DataSourceControl : UserControl
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public DataSourceControl()
        {
            // The Format handler changes only the displayed text; the items stay DbObject
            // instances, so GetCheckedItems can cast them back.
            list.Format += (s, e) => e.Value = ((DbObject)e.ListItem).QualifiedName;
            Controls.Add(list);
        }

        // New items start checked.
        public bool CheckItemsOnInit { get; set; }

        public DatabaseProvider DbProvider { get; set; }

        /// <summary>
        /// Tells only whether at least one item is checked; it does not return the items.
        /// </summary>
        public bool CheckedItems
        {
            get { return list.CheckedItems.Count > 0; }
        }

        public void AddItem(DbObject dbo)
        {
            list.Items.Add(dbo, CheckItemsOnInit);
        }

        public void PopulateDbObjects(DbObjectCollection<DbObject> tableList)
        {
            list.Items.Clear();
            foreach (DbObject dbo in tableList)
                AddItem(dbo);
        }

        public List<DbObject> GetCheckedItems()
        {
            return list.CheckedItems.Cast<DbObject>().ToList();
        }
    }
}
