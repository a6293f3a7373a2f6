/*
 * Opens an empty ER diagram editor as a new, unsaved project item in the Diagrams module. The item
 * has the ".erd" extension and is tied to the current connection's provider. Each save from the
 * editor stores the item through the file system service and then retitles the tab with the item's
 * name.
 */
using System.IO;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic;
using Cymevio.Database.Logic.Win;


namespace Cymevio.Database.Main
{
    public class NewDbDiagramCmd : BaseAppCommand
    {
        public NewDbDiagramCmd()
        {
            Name = "DbERDiagram";
            Title = "Diagram";
            Tooltip = "ER Diagram";
            ItemIcon = ImageLib.Relationships16;
            UseProjectItem = false;
        }

        public override bool OnClick(object sender, object obj)
        {
            var fs = ifsp.GetService<IFileSystem>();

            var pi = new ProjectItem();
            pi.ItemStatus = ProjectItem.Status.New;
            pi.ModuleName = "Diagrams";
            pi.Data = new DiagramData();
            pi.DbProvider = Connection.DbProvider;
            pi.Extension = ".erd";

            const string tabPageName = "ER Diagram";

            var ed = mainService.AddWorkbenchControl<EntityDesigner>(Connection,
                ImageLib.Relationships16, "ERDiagram",
                tabPageName, false, pi, pi.Data);

            // The handler holds on to pi and fs, so every later save writes this same item. The
            // stream argument is not read.
            ed.OnSave += delegate (object esender, Stream entityAsStream, ItemSaveEventType e)
            {
                fs.Save<DiagramData>(pi);
                ed.Title = pi.Name;
            };
            return true;
        }
    }
}
