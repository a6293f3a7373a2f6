/*
 * Defines the "JSON Query Builder" command, which opens a QueryBuilderControl page whose data
 * argument is the literal "JSON".
 */
#region Using directive


#endregion

using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Shared.QueryBuilder;

namespace Cymevio.Database.Main
{
    public class JsonQueryBuilder : BaseAppCommand
    {
        public JsonQueryBuilder()
        {
            Name = "JsonQueryBuilder";
            Title = "Builder";
            Tooltip = "JSON Query Builder";
            ItemIcon = ImageLib.JsonBuilder16;

        }

        public override bool OnClick(object sender, object obj)
        {
            if (iapp.CheckFreeVersion())
                return false;
         // The command Name and Title serve as the page key and caption, and the string "JSON" is
         // the page data.
         mainService.AddWorkbenchControl<QueryBuilderControl>(Connection, ItemIcon, Name, Title, false, null, "JSON");
            return true;
        }

    }
}
