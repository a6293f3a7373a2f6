using System;
using System.Linq;
using System.Windows.Forms;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.App.Shell.Dialogs;
using Cymevio.Business.Logic;
using Cymevio.Framework.Dialogs;
using Xunit;

namespace Cymevio.Tests.Start
{
    public class ShellDialogTests
    {
        /// <summary>
        /// Help > Check for Updates (MainFrame) with the program's name, update URL and version: the
        /// update server can't be reached here, so the check reports the error.
        /// </summary>
        [Fact]
        public void UpdateCheckReportsAnUnreachableServer()
        {
            var ai = new AppInfo { AppName = "BizApp Studio", Version = "26.0.0.0126" };
            using (var form = new UpdateCheckForm(ai.AppName, ai.UpdateUrl, new Version(ai.Version)))
            {
                form.UpdateCheck();
                Assert.StartsWith("Error:", form.Controls["lbInfo"].Text);
            }
        }

        /// <summary>
        /// The exception dialog as AppStart.HandleException makes it (AppStart itself can't load
        /// under Mono: its MainFrame field is a WPF window): Send raises the report with the
        /// exception, Continue answers No. Shown modeless, so no message loop runs other tests'
        /// timers.
        /// </summary>
        [Fact]
        public void ExceptionDialogSendsTheReport()
        {
            var ai = new AppInfo { AppTitle = "BizApp Studio 2026", Version = "26.0.0.0126" };
            UnhandledExceptionDialog.SendExceptionClickEventArgs sent = null;
            using (var ued = new UnhandledExceptionDialog(ai.AppTitle, new InvalidOperationException("lost connection"), ai.AppTitle + " " + ai.Version, ""))
            {
                ued.OnSendExceptionClick += (o, a) => sent = a;
                ued.Show();
                var buttons = ued.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().ToList();
                buttons.Single(b => b.Text == "Send Report").PerformClick();
                buttons.Single(b => b.Text == "Continue").PerformClick();
                Assert.Equal(DialogResult.No, ued.DialogResult);
            }
            Assert.NotNull(sent);
            Assert.Equal("BizApp Studio 2026: InvalidOperationException", sent.ExceptionTitle);
            Assert.Contains("lost connection", sent.ExceptionMsg);
        }

        /// <summary>
        /// New connection: ConnectionSetupForm lists the engines under their own names with their icons,
        /// not under another name the enum gives the same value (MSMySql, PostgreSql, System_Sqlite).
        /// </summary>
        [Fact]
        public void ConnectionSetupListsEnginesUnderTheirNames()
        {
            using (var form = new ConnectionSetupForm(null, null))
            {
                var items = ((ListView)form.Controls.Find("lvProvides", true)[0]).Items.Cast<ListViewItem>().ToList();
                foreach (var name in new[] { "MySQL", "PostgreSQL", "SQLite" })
                    Assert.True(items.Single(i => i.Text == name).ImageIndex >= 0, name);
            }
        }

        /// <summary>
        /// Clearing the engine selection (a click on the list's empty area) disables OK, which
        /// would otherwise read the first selected engine of an empty selection.
        /// </summary>
        [Fact]
        public void ConnectionSetupDisablesOkWhenNoEngineIsSelected()
        {
            using (var form = new ConnectionSetupForm(null, null))
            {
                var list = (ListView)form.Controls.Find("lvProvides", true)[0];
                var ok = (Button)form.Controls.Find("btnOK", true)[0];
                form.Show();
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "SQLite").Selected = true;
                Assert.True(ok.Enabled);
                list.SelectedItems.Clear();
                Assert.False(ok.Enabled);
            }
        }
    }
}
