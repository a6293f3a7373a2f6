/*
 * Registers through MEF a toolbar module under the Database ribbon's Tools menu. Its ControlType
 * points to a schema diff control. It needs no open connection, cannot be added more than once,
 * and carries priority 511.
 */
using System.ComponentModel.Composition;
using Cymevio.Business.Framework;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main.Commands
{
    [Export(typeof(IModule))]
    public class SchemaCompareModule : BaseModule
    {
        public SchemaCompareModule()
        {
            RibbonBarName = "Database";
            RibbonMenuName = "Tools";
            Name = "SchemaCompare";
            Title = "Schema Compare";
            TitleShort = "Schema Compare";
            Tooltip = "Schema Compare";
            ConnectionRequired = false;
            AddToToolBar = true;
            BeginGroup = false;
            CanAddMore = false;
            ControlType = typeof(Logic.Win.Db.SchemaDiffControl);


            this.SmallIcon = Cymevio.Database.Main.Resources.compare16;
            this.LargeIcon = Cymevio.Database.Main.Resources.compare32;

            this.ItemIcon = this.SmallIcon;

            AddToToolBar = true;
            Priority = 511;
        }

    }
}
