/*
 * Fills a WinForms list view with the current database's collections, tables and buckets, one row
 * per object holding its name and a type label, under a wait cursor.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win.Import
{
    public class ImportHelper
    {

        public static void GetProviderTables(ListView lvTables, DatabaseProvider provider)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<DbObject> list = new List<DbObject>();

            // Rows appear grouped in this order: collections, then tables, then buckets.
            foreach (DbCollection item in provider.CurrentDatabase[DbObjectType.Collection])
                list.Add(item);

            foreach (DbTable item in provider.CurrentDatabase[DbObjectType.Table])
                list.Add(item);

            foreach (DbTable item in provider.CurrentDatabase[DbObjectType.Bucket])
                list.Add(item);

            // Clearing first makes a repeated call replace the rows instead of appending to them.
            lvTables.Items.Clear();
            lvTables.BeginUpdate();

            foreach (DbObject item in list)
            {
                // Index -1 shows no image; only Table, View and Procedure map to images 0, 1 and
                // 2, so collections get none.
                int iconIndex = -1;

                if (item.DbObjectType == DbObjectType.Table)
                    iconIndex = 0;
                else if (item.DbObjectType == DbObjectType.View)
                    iconIndex = 1;
                else if (item.DbObjectType == DbObjectType.Procedure)
                    iconIndex = 2;

                ListViewItem lviTable = new ListViewItem(item.Name);
                lviTable.SubItems.Add(item.DbObjectType.FirstName());
                lviTable.ImageIndex = iconIndex;

                lvTables.Items.Add(lviTable);
            }
            lvTables.EndUpdate();

            Cursor.Current = Cursors.Default;
        }

    }


}
