/*
 * Defines a command that opens an empty ER diagram page in the workbench for the current
 * connection. It has no free-version gate and no dependency on a selected item.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Logic;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Main.Commands;

namespace Cymevio.Database.Main
{
    public class DbDiagram : BaseAppCommand
    {
        public DbDiagram()
        {
            Name = "DbERDiagram";
            Title = "Diagram";
            Tooltip = "ER Diagram";
            ItemIcon = Common.ImageLib.Relationships16;
            UseProjectItem = false;
        }
        public override bool OnClick(object sender, object obj)
        {

            // The same DiagramData instance is passed to AddWorkbenchControl as the page data and
            // then to InitDiagram. The page and its diagram therefore share one object.
            var wrk = new DiagramData();
            var page = this.mainService.AddWorkbenchControl<EntityDesigner>(Connection, Common.ImageLib.Relationships16, "ERDiagram", "ER Diagram", false, null, wrk);
            page.InitDiagram(wrk);
            return true;
        }
    }
}
