/*
 * Defines a Parameters command for a selected database function; its click handler only checks the
 * type of the selection.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbFunctionParameters : BaseAppCommand
    {
        public DbFunctionParameters()
        {
            Name = "DbFunctionParameters";
            Title = "Parameters";
            Tooltip = "Parameters";
            ItemIcon =Cymevio.Common.ImageLib.ParametersInfo16;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            // Returns false for anything other than a DbFunction and true otherwise, and takes no
            // further action.
            var dbObj = obj as DbFunction;
            if (dbObj == null)
                return false;

            return true;
        }
    }
}
