/*
 * Defines the "Parameters" command for database objects. It returns false when the selection is
 * not a DbObject, and true otherwise.
 */
using System;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Controls;
using Cymevio.Common.Controls;
using Cymevio.Common.Framework;
using Cymevio.App.Shell;

namespace Cymevio.App.Shell
{
    public class DbObjectParameters : BaseAppCommand
    {
        public DbObjectParameters()
        {
            Name = "DbObjectParameters";
            Title = "Parameters";
            Tooltip = "Parameters";
            this.ItemIcon = ImageLib.ParametersInfo16;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (!(obj is DbObject))
                return false;

            try
            {
            }
            catch (Exception ex)
            {
                // Any error is shown in a dialog rather than thrown to the caller.
                ims.ShowErrorDialog(ex);
            }

            return true;
        }
    }
}
