/*
 * Opens a workbench tab for the selected object's columns. The object is wrapped in a
 * ColumnsModule that shares this command's service provider and keeps the object as its data and
 * tag.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Objects;


namespace Cymevio.Database.Main
{
    public class DbTableColumnsCmd : BaseAppCommand
    {
        public DbTableColumnsCmd()
        {
            Name = "DbTableColumns";
            Title = "Columns";
            Tooltip = "Columns";
            ItemIcon = ImageLib.Column16;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            var dbo = obj as DbObject;

            // The tab name is the object name followed by "\Columns", for example
            // "Orders\Columns", so each object's column tab has its own title.
            var tabPageName = dbo.Name + "\\" + "Columns";

            mainService.AddWorkbenchControl(Connection, new ColumnsModule
            {
                ifsp = ifsp,
                Data = dbo,
                Tag = obj
            }, tabPageName, null, obj);
            return true;
        }
    }
}
