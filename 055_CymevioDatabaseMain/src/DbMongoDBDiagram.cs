/*
 * Opens an entity designer over a newly created, empty DiagramData.
 */
using System.Windows.Forms;

using Cymevio.Database.Logic.Win;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic;

namespace Cymevio.Database.Main
{
    public class DbMongoDBDiagram : BaseAppCommand
    {
        public DbMongoDBDiagram()
        {
            Name = "DbERDiagram";
            Title = "Entities";
            Tooltip = "Entities";
            ItemIcon = Common.ImageLib.Relationships16;
        }

        public override bool OnClick(object sender, object obj)
        {
            // Each click starts from a new DiagramData, so no earlier diagram state is carried
            // over.
            DiagramData designer = new DiagramData();


            // The control is added under the fixed key "CollectionsDia", and InitDiagram then
            // receives the same DiagramData object that was passed in as its data.
            var exp=mainService.AddWorkbenchControl<EntityDesigner>(Connection, Cymevio.Common.ImageLib.Relationships16, "CollectionsDia", "Collections", false, null, designer);
            exp.InitDiagram(designer);
            return true;
        }
    }
}
