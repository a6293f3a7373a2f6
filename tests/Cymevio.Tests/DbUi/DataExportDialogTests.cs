/*
 * Drives the data export dialog into CSV files as its callers open it. Each test starts the export
 * by invoking the private btnExport_Click handler through reflection. A WinForms timer meanwhile
 * polls every 100 ms for the progress window and closes it once its OK button is enabled or a
 * deadline has passed. The files are then read back and checked against the 1500 rows (id, id*2)
 * that WithTable creates.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Xunit;

namespace Cymevio.Tests.DbUi
{
    public class DataExportDialogTests
    {
        [Theory]
        [InlineData("sqlite")]
        [InlineData("maria")]
        public void ExportsTheSelectedTableToCsv(string engine)
        {
            TableDataViewTests.WithTable(engine, (cd, dbo) =>
            {
                // A folder with a fresh GUID name keeps runs apart; the finally block deletes it
                // with everything exported into it.
                var folder = Path.Combine(Path.GetTempPath(), "dbui_" + Guid.NewGuid().ToString("N"));
                try
                {
                    // As DbTableDataExport.CsvExport opens it (DataExportDialog.Show), then its Export button.
                    DatabaseWin.Shell.PostToThisThread();
                    using (var dlg = new DataExportDialog("Csv Export", dbo.DbProvider, null))
                    {
                        // With single-file export off, each table goes to its own file in the
                        // folder, named after the table, which is the path read back below.
                        dlg.ExportOptions.ExportToSingleFile = false;
                        // The selection is a collection holding only this table.
                        dlg.Init(null, null, null, new DbObjectCollection<DbObject> { dbo });
                        dlg.InitExportType(DataExportType.Csv);
                        // The target given here is the folder, not a file, to match the per-table
                        // setting above.
                        dlg.UpdateFileName(folder);
                        // This stays null unless the timer found the progress window; otherwise it
                        // holds the window's label text, which becomes the failure message if the
                        // line count is wrong.
                        string progress = null;
                        var deadline = DateTime.Now.AddMinutes(1);
                        // A System.Windows.Forms timer ticks on this thread's message queue, so
                        // the polling needs no second thread.
                        var timer = new Timer { Interval = 100 };
                        timer.Tick += (s, e) =>
                        {
                            // The progress window closes once the export lets its OK button on (or,
                            // so that a stuck export fails instead of hanging, after a minute).
                            var pbar = Application.OpenForms.OfType<ProgressBarDialog>().FirstOrDefault();
                            // The deadline is one minute, so a window whose OK never turns on is
                            // still closed and the assertions report the failure.
                            if (pbar != null && (pbar.Controls.OfType<Button>().First(b => b.Text == "OK").Enabled || DateTime.Now > deadline))
                            {
                                // The label is read before the window is closed, so the message
                                // shows how far the export got.
                                progress = pbar.Controls.OfType<Label>().First().Text;
                                pbar.DialogResult = DialogResult.OK;
                            }
                        };
                        timer.Start();
                        dlg.Show();
                        // The handler is private, so reflection calls it with a null sender, as a
                        // button click would call it.
                        typeof(DataExportDialog).GetMethod("btnExport_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
                        // Polling stops once the export has returned.
                        timer.Dispose();
                        var lines = File.ReadAllLines(Path.Combine(folder, dbo.Name + ".csv"));
                        // The CSV footer ends the file with an empty line.
                        Assert.True(lines.Length == 1501, progress);
                        // The first line is row id 1 with val 2, joined by ';' and with no header
                        // line before it.
                        Assert.Equal("1;2", lines[0]);
                        // Index 1499 is the 1500th and last data row: id 1500, val 3000.
                        Assert.Equal("1500;3000", lines[1499]);
                    }
                }
                finally
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            });
        }

        [Fact]
        public void ExportsIntoOneFileAfterAFolderExport()
        {
            // This test runs on SQLite only.
            TableDataViewTests.WithTable("sqlite", (cd, dbo) =>
            {
                var folder = Path.Combine(Path.GetTempPath(), "dbui_" + Guid.NewGuid().ToString("N"));
                var file = Path.Combine(folder, "one.csv");
                try
                {
                    DatabaseWin.Shell.PostToThisThread();
                    // The whole table is loaded into a DataTable named after it, which becomes the
                    // dialog's data instead of a selection of objects.
                    var table = dbo.DbProvider.ExecuteQuery("SELECT * FROM " + dbo.Name);
                    table.TableName = dbo.Name;
                    // As DataExportDialog.Show(title, ..., table, parent) opens it: first into the folder, then,
                    // in the same dialog, into one file.
                    using (var dlg = new DataExportDialog("Data Export", dbo.DbProvider, null))
                    using (var timer = new Timer { Interval = 100 })
                    {
                        // One two-minute deadline covers both exports the timer has to close.
                        var deadline = DateTime.Now.AddMinutes(2);
                        timer.Tick += (s, e) =>
                        {
                            var pbar = Application.OpenForms.OfType<ProgressBarDialog>().FirstOrDefault();
                            if (pbar != null && (pbar.Controls.OfType<Button>().First(b => b.Text == "OK").Enabled || DateTime.Now > deadline))
                                pbar.DialogResult = DialogResult.OK;
                        };
                        timer.Start();
                        dlg.Init(table, null, dbo, null);
                        dlg.InitExportType(DataExportType.Csv);
                        dlg.Show();
                        // The private handler is looked up once and invoked twice, for the folder
                        // export and then for the single-file export.
                        var export = typeof(DataExportDialog).GetMethod("btnExport_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                        dlg.UpdateFileName(folder);
                        export.Invoke(dlg, new object[] { null, EventArgs.Empty });
                        // The setting is switched on the same dialog instance between the two
                        // exports.
                        dlg.ExportOptions.ExportToSingleFile = true;
                        dlg.UpdateFileName(file);
                        export.Invoke(dlg, new object[] { null, EventArgs.Empty });
                        // The file lies inside the first export's folder, so the finally block
                        // removes both results together.
                        Assert.Equal("1500;3000", File.ReadAllLines(file)[1499]);
                    }
                }
                finally
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            });
        }
    }
}
