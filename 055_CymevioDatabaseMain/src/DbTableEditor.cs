/*
 * Defines a command that opens a data editor on the workbench for a table passed to its click
 * handler, using the table name in the editor's caption.
 */
namespace Cymevio.Database.Main
{
    using Cymevio.Business.Framework;
    using Cymevio.Common;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Shared.Win.Editor;
    using System.Drawing;
    using System.Windows.Forms;

    public class DbTableEditor : BaseAppCommand
    {
        public DbTableEditor()
        {
            this.Name = "DbTableEditor";
            this.Title = "Edit Data";
            base.TitleShort = "Edit";
            base.Tooltip = "Data Edit";
            this.Icon = ImageLib.TableDataEdit16;
        }

        /// <summary>
        /// Returns true in every path; the editor opens only when obj is non-null and
        /// CheckFreeVersion returns false.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            if (obj != null)
            {
                if (!base.iapp.CheckFreeVersion())
                {
                    DbTable dbTable = obj as DbTable;
                    // For a table named Orders this gives the caption "Editing (Orders)...".
                    string text = "Editing (" + dbTable.Name + ")...";
                    // The wait cursor stays up while AddWorkbenchControl builds the editor, then
                    // returns to default.
                    Cursor.Current = Cursors.WaitCursor;


                    base.mainService.AddWorkbenchControl<AdvancedDataEditor>(
                        base.Connection, 
                        ImageLib.TableDataEdit16, 
                        "DataEditor", 
                        text, 
                        false, null,
                        dbTable);

                    Cursor.Current = Cursors.Default;
                }
            }
            return true;
        }
    }
}
