/*
 * Opens a workbench tab for the selected object's triggers. The object is wrapped in a
 * TriggersModule that shares this command's service provider and keeps the object as both its data
 * and tag.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbTableTriggers : BaseAppCommand
    {
        public DbTableTriggers()
        {
            Name = "DbTableTriggers";
            Title = "Triggers";
            Tooltip = "Triggers";
            ItemIcon = ImageLib.Trigger16;
            UseProjectItem = false;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            var dbo = obj as DbObject;

            // The tab name is the object name followed by "\Triggers", for example
            // "Orders\Triggers", which separates it from the same object's columns tab.
            var tabPageName = dbo.Name + "\\" + "Triggers";

            mainService.AddWorkbenchControl(Connection, new TriggersModule
            {
                ifsp = ifsp,
                Data = dbo,
                Tag = obj
            }, tabPageName, null, obj);
            return true;
        }
    }
}
