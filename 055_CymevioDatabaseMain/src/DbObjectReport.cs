/*
 * Builds a property report for the selected schema object. It copies the object's properties row
 * into a new table and turns that table into key/value rows. The result goes to the main service,
 * with a caption built from the object type and a name cleaned of bad characters. Any exception is
 * shown in an error dialog, and the click still returns true.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Util;
using Cymevio.Database.Core.Table;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbObjectReport : BaseAppCommand
    {
        public DbObjectReport()
        {
            Name = "DbObjectReport";
            Title = "Report Properties";
            Tooltip = "Report Properties";
            ItemIcon = ImageLib.Report16;
            RequiresItemSelection = true;
        }


        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            try
            {
                var dbo = obj as DbSchemaObject;

                if (dbo == null || dbo.Properties == null)
                    return false;

                // clone  the orginal data
                var source = dbo.Properties.Data;
                // Clone copies only the schema, and ImportRow then adds the one properties row.
                // The transformation therefore works on a copy and leaves the object's own table
                // untouched.
                var clonetable = dbo.Properties.Data.Table.Clone();
                clonetable.ImportRow(source);

                var reportName = dbo.Name;
                // Characters that are invalid in file or path names are removed from the report
                // name. For example, "a/b" becomes "ab".
                var invalids = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

                for (var i = 0; i < invalids.Length; i++)
                {
                    var invalid = invalids[i];
                    reportName = reportName.Replace(invalid.ToString(), "");
                }

                var caption = dbo.DbObjectType + ":" + reportName + "  Report";
                var output = DataTableUtil.TransformTableToKeyValueTable(clonetable);
                output.TableName = "";
                mainService.ShowReport(output, reportName, caption, Connection);

            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            return true;
        }
    }
}
