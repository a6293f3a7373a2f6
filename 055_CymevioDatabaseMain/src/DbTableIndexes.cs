/*
 * Adds an IndexModule workbench control for a table. The module gets the table as Data and the raw
 * object as Tag, under a category built from the table's name. A null object returns false before
 * anything is added.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbTableIndexes : BaseAppCommand
    {
        #region Constructors

        public DbTableIndexes() : base()
        {
            Name = "DbTableIndexes";
            Title = "Indexes";
            Tooltip = "Indexes";
            ItemIcon = Common.ImageLib.Indexes16;
            RequiresItemSelection = true;
          DbObjectType =  Objects.DbObjectType.Table;
        }

        #endregion
        #region Functionality

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            DbTable table = obj as DbTable;
            // For a table named Orders the category becomes Orders\Indexes.
            var category = (table as DbObject).Name + @"\Indexes";

            mainService.AddWorkbenchControl(Connection, new IndexModule() { ifsp = ifsp,Data=table ,Tag=obj}, category, null, obj);

            return true;
        }

        #endregion
    }
}
