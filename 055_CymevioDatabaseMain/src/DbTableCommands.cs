/*
 * Holds the table-level commands: truncate data after a confirmation, open the advanced data
 * editor, view table data, bulk edit, and open a data search tab. Most OnClick methods follow the
 * same path. They cast the selected object to DbTable, build the manager or document they need,
 * and then ask the main service to add a workbench control for the current connection. The bulk
 * edit command only names a control type and overrides nothing. In the data view command,
 * exceptions are shown in an error dialog instead of propagating.
 */
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Util;
using Cymevio.Database.Core.Table;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Main
{
    public class DbTableTruncate : BaseAppCommand
    {
        public DbTableTruncate()
        {
            Name = "DbTableTruncate";
            Title = "Truncate Data";
            TitleShort = "Truncate(Delete) Data";
            Tooltip = "Truncate(Delete) Data";
            ItemIcon = ImageLib.TableClean16;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            // The message service is fetched again from the provider, so the confirmation and the
            // TableManager use the same instance.
            ims = ifsp.GetService<IMessageService>();

            var tableManager = new TableManager(Connection.DbProvider, ims);

            var dbo = obj as DbTable;

            // Only a Yes answer deletes the data. Any other answer leaves the table as it is, and
            // the method still returns true.
            if (ims.ShowQuestionDialog(Resources.DeleteData) == NMessageBoxResult.Yes)
            {
                // The wait cursor is shown only around the DeleteData call.
                Cursor.Current = Cursors.WaitCursor;
                tableManager.DeleteData(dbo);
                Cursor.Current = Cursors.Default;
            }
            return true;
        }
    }

    public class DbTableDataEditorCmd : BaseAppCommand
    {
        public DbTableDataEditorCmd()
        {
            Name = "DbTableDataEditorCmd";
            Title = "Data Editor";
            TitleShort = "Data Editor";
            Tooltip = "Table Data Editor";
            ItemIcon = ImageLib.TableDataEdit16;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            var dbo = obj as DbTable;
            // The tab title is the table name followed by "\Editing...".
            string tabPageName = dbo.Name + "\\" + "Editing...";

            mainService.AddWorkbenchControl<AdvancedDataEditor>(Connection, ImageLib.TableDataEdit16, "DataEditor",
                tabPageName, false, null, dbo);
            return true;
        }
    }

    public class DbTableViewCmd : BaseAppCommand
    {
        public DbTableViewCmd()
        {
            Name = "DbTableViewCmd";
            Title = "Data View";
            TitleShort = "Data View";
            Tooltip = "Data View";
            ItemIcon = ImageLib.TableView16;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            try
            {
                var dbo = obj as DbTable;
                // SelectData is called with 1000. The returned document is then linked back to its
                // table before the view opens.
                var doc = dbo.SelectData(1000);
                doc.Dbo = dbo;

                mainService.AddWorkbenchControl<TableDataView>(Connection, SmallIcon, dbo.Name,
                    dbo.Name, false, null, doc);
            }
            catch (System.Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            return true;
        }
    }

    public class DbTableSearchAndEdit : BaseAppCommand
    {
        public DbTableSearchAndEdit()
        {
            Name = "DbTableSearchAndEdit";
            Title = "Data Edit";
            TitleShort = "Data Edit";
            Tooltip = "Data Search&&Edit";
            ItemIcon = ImageLib.TableDataBulkEdit16;
            UseProjectItem = false;
            // Instead of overriding OnClick, this command sets ControlType, so how the bulk edit
            // control is opened is left to BaseAppCommand.
            ControlType = typeof (Shared.Win.Search.BulkEditControl);
        }
    }

    public class DbTableSearch : BaseAppCommand
    {
        public DbTableSearch()
        {
            Name = "DbDataSearch";
            Title = "Search";
            TitleShort = "Search";
            Tooltip = "Data Search";
            ItemIcon = ImageLib.Find16;
            UseProjectItem = false;
            LocalizedCategory = "Data";
        }

        public override bool OnClick(object sender, object obj)
        {
            // Unlike the other commands here, this one works without a table selection. A
            // non-table object leaves TableName as an empty string.
            var dbo = obj as DbTable;
            var doc = new Search.SearchDefinition();
            doc.Name = "Data Search";
            doc.TableName = dbo != null ? dbo.Name : "";

            mainService.AddWorkbenchControl<Shared.Win.Search.SearchControl>(Connection, ImageLib.Search16, Name,
                Title, true, null, doc);
            return true;
        }
    }
}
