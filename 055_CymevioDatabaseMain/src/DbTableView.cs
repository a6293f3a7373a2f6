/*
 * Defines the "Data View" command. It fetches rows from the selected table and shows them in a
 * TableDataView page, and any error from the fetch or the page goes to the error dialog.
 */
#region Using directives

using System;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.DataView;

#endregion

namespace Cymevio.Database.Main
{
    public class DbTableView : BaseAppCommand
    {
        public DbTableView()
        {
            Name = "DbTableDataView";
            Title = "Data View";
            TitleShort = "View";
            Tooltip = "Data View";
            ItemIcon = Common.ImageLib.TableView16;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;
            if (iapp.CheckFreeVersion())
                return false;
            // The try also covers the cast result, so a non-DbTable obj ends in the error dialog
            // rather than propagating. The method still returns true afterwards.
            try
            {
                var tbl = obj as DbTable;
                // The loaded data set, not the table itself, becomes the page data. The table name
                // is used as both the page key and the title.
                var ds = tbl.SelectData(1000);
                mainService.AddWorkbenchControl<TableDataView>(Connection, SmallIcon, tbl.Name, tbl.Name, false, null, ds);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return true;
        }
    }
}
