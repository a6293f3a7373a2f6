/*
 * Opens a query builder tab for the current connection, using this command's icon, name and title.
 * The string "SQL" is passed as the control's data, and no selected item is needed.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Util;
using Cymevio.Database.Shared.QueryBuilder;

namespace Cymevio.Database.Main
{
    public class SqlQueryBuilder : BaseAppCommand
    {
        public SqlQueryBuilder()
        {
            Name = "SqlQueryBuilder";
            Title = "Builder";
            Tooltip = "SQL Query Builder";
            ItemIcon = ImageLib.SqlQueryBuilder16;
            UseProjectItem = false;
            RequiresItemSelection = false;
        }

        public override bool OnClick(object sender, object obj)
        {

                mainService.AddWorkbenchControl<QueryBuilderControl>(Connection,
                SmallIcon ,Name, Title, false, null, "SQL");
            return true;
        }
    }
}
