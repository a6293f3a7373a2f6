/*
 * Opens a "Relationships" tab that hosts the relation manager control for the current connection.
 * The selected table is passed to the control as its data.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Logic.Win.Table;
using Cymevio.Database.Objects;


namespace Cymevio.Database.Main
{
    public class DbRelationships : BaseAppCommand
    {
        public DbRelationships()
        {
            Name = "DbTableRelationships";
            Title = "Relationships";
            Tooltip = "Relationships (Foreign Key Constraints)";
            ItemIcon = ImageLib.TableRelationship16;
        }

        public override bool OnClick(object sender, object obj)
        {
            // A selection that is not a table gives null here, and that null is passed to the
            // control as is.
            var table = obj as DbTable;
            const string tabPageName = "Relationships";

            mainService.AddWorkbenchControl<RelationManagerControl>(Connection, ImageLib.TableRelationship16,
              "Relationships", tabPageName, false, null, table);
            return true;
        }
    }
}
