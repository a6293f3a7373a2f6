/*
 * Defines a command that opens a ColumnsModule page for the selected database object, titled after
 * the object.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbTableColumns : BaseAppCommand
    {
        public DbTableColumns()
        {
            Name = "DbTableColumns";
            Title = "Columns";
            Tooltip = "Columns";
            ItemIcon = Common.ImageLib.Column16;
            RequiresItemSelection = true;
        }
        public override bool OnClick(object sender, object obj)
        {
            // A non-null obj must be a DbObject, because its Name is read without a type check.
            if (obj == null)
                return false;
            // For an object named "Orders" the page title becomes "Orders\Columns".
            var title = (obj as DbObject).Name + @"\Columns";
            // The new module receives this command's ifsp and keeps the selected object in Tag, so
            // it knows what to list.
            this.mainService.AddWorkbenchControl(Connection, new ColumnsModule{ ifsp=this.ifsp, Tag=obj}, title, null, obj);
            return true;
        }
    }
}
