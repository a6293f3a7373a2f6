using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.DataSet;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Business.NDataSet;
using Cymevio.Database.Data.Search;
using Cymevio.Database.Main;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Framework.Services;
using Xunit;

namespace Cymevio.Tests.DatabaseWin
{
    public class NewItemCommandsTests
    {
        /// <summary>
        /// A module's New command as AppCommandManager.ExecuteItem runs it (that class holds WPF types, which Mono can't load):
        /// a model command that stores in the project gets a new numbered item of its module and extension, made by the
        /// project service; it saves the item, and the reopened project loads it back. A command that creates a database
        /// object gets no item: it works on the connection.
        /// </summary>
        [Theory]
        [InlineData(typeof(ConfigModule), "NewMailCommand", "Config")] // a New Message subcommand
        [InlineData(typeof(Cymevio.Business.NDataSet.DataSetModule), "NewDataSet", "DataSets")]
        [InlineData(typeof(ProjectDataModule), "NewDataPage", "Data")]
        [InlineData(typeof(DiagramModule), "New", "Diagrams")]
        [InlineData(typeof(AdvancedSearchModule), "New", "DataSearch")]
        [InlineData(typeof(Cymevio.Business.Web.Module.WebModule), "", "Web")] // New Web Page (unnamed)
        [InlineData(typeof(Cymevio.Business.Charting.Controls.ChartingModule), "", "Charts")] // New Chart (unnamed)
        [InlineData(typeof(Cymevio.Scripting.Kotlin.KotlinModule), "NewKotlinScript", "Kotlin")]
        [InlineData(typeof(Cymevio.Scripting.Julia.JuliaModule), "NewJuliaScript", "Julia")]
        [InlineData(typeof(Cymevio.Scripting.Octave.OctaveModule), "RScriptNew", "Octave")] // NewScriptCmd's subcommand
        [InlineData(typeof(Cymevio.Business.RProject.RModule), "RScriptNew", "RSta")]
        [InlineData(typeof(ViewModule), "DbViewNew", null)]
        [InlineData(typeof(ColumnsModule), "DbColumnNew", null)]
        [InlineData(typeof(UsersModule), "NewUser", null)]
        public void NewCommandGetsANewItemOfItsModule(Type moduleType, string command, string module)
        {
            var cmd = new Shell().Module((BaseModule)Activator.CreateInstance(moduleType), null).Commands
                .SelectMany(c => c.SubCommands.Prepend(c)).First(c => c.Name == command);
            string file = Path.Combine(Path.GetTempPath(), "newitem_" + Guid.NewGuid().ToString("N") + ".dmproj");
            var project = new ProjectService(new AppInfo(), null);
            project.NewProject(file, string.Empty);
            try
            {
                // ExecuteItem makes the new item only for these commands; the others get the selected object.
                bool model = cmd.CommandType == AppCommnadType.APP_CMD_MODEL && cmd.StoreInProject;
                Assert.Equal(module != null, model);
                if (!model)
                    return;
                var item = project.AddItem(cmd.ModuleName, cmd.DataType, cmd.SupportedProviders, "", cmd.DataSourceOption, cmd.FileExtension, cmd.SmallIcon);
                Assert.Equal(module + "1" + cmd.FileExtension, item.Name);

                var data = new MemoryStream();
                if (cmd.DataType == null)
                    data = new MemoryStream(Encoding.UTF8.GetBytes("SELECT 1"));
                else
                    new XmlSerializer(cmd.DataType).Serialize(data, Activator.CreateInstance(cmd.DataType));
                data.Position = 0;
                project.SaveFile(module, item.Name, data, null, null);

                var reopened = new ProjectService(new AppInfo(), null);
                reopened.OpenProject(file, string.Empty);
                var loaded = reopened.GetProjectItem(module, item.Name);
                Assert.True(reopened.LoadItem(loaded, cmd.DataType));
                Assert.Equal(data.Length, loaded.DataAsStream.Length);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// New R / Python / C# script ask TemplateScriptHelper.GetContent with their command type and template folder, and
        /// open their editor unless it reports a cancel (their OnClick holds the WPF editor, which Mono can't load, so the
        /// test runs that step as they call it). With no Templates folder the dialog lists its Empty entry and OK gives the
        /// new item an empty text; with a template folder, the picked template's text with the typed name.
        /// </summary>
        [Theory]
        [InlineData(typeof(Cymevio.Business.RProject.RModule), "RScriptNew", "Scripts\\R")]
        [InlineData(typeof(Cymevio.Scripting.Python.PythonModule), "NewPyScript", "Scripts\\Python")]
        [InlineData(typeof(CSharpModule), "CSharpScriptNew", "Scripts\\CSharp")]
        public void NewScriptCommandTakesTheEmptyEntryOrAPickedTemplate(Type moduleType, string command, string subFolder)
        {
            var shell = new Shell { SharedPath = Path.Combine(Path.GetTempPath(), "templates_" + Guid.NewGuid().ToString("N")) };
            var cmd = shell.Command((BaseModule)Activator.CreateInstance(moduleType), null, command);
            try
            {
                foreach (bool templates in new[] { false, true })
                {
                    if (templates)
                    {
                        string folder = Path.Combine(shell.SharedPath, "Templates", subFolder);
                        Directory.CreateDirectory(folder);
                        File.WriteAllText(Path.Combine(folder, "Hello" + cmd.FileExtension), "print('$Name')");
                    }
                    var item = new ProjectItem { ModuleName = cmd.ModuleName };
                    string[] listed = null;
                    bool cancelled;
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        var form = System.Windows.Forms.Application.OpenForms.OfType<Cymevio.Database.Logic.Gui.Snippet.Dialogs.TemplateSelectionDialog>().FirstOrDefault();
                        if (form == null)
                            return;
                        var list = (System.Windows.Forms.ListView)form.Controls.Find("listView1", true)[0];
                        // With nothing listed (or OK left it open) the user can only cancel.
                        if (listed != null || list.Items.Count == 0)
                        {
                            listed = listed ?? new string[0];
                            form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            return;
                        }
                        listed = list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text).ToArray();
                        list.SelectedItems.Clear();
                        list.Items[list.Items.Count - 1].Selected = true;
                        form.Controls.Find("tbName", true)[0].Text = "greeting";
                        ((System.Windows.Forms.IButtonControl)form.Controls.Find("btnOK", true)[0]).PerformClick();
                    };
                    timer.Start();
                    try { cancelled = TemplateScriptHelper.GetContent(shell.As<IMainService>(), item, cmd.CommandType, subFolder); }
                    finally { timer.Dispose(); }

                    Assert.Equal(templates ? new[] { "Empty", "Hello" + cmd.FileExtension } : new[] { "Empty" }, listed);
                    Assert.False(cancelled);
                    Assert.Equal(templates ? "print('greeting')" : "", item.Data);
                }
            }
            finally
            {
                if (Directory.Exists(shell.SharedPath))
                    Directory.Delete(shell.SharedPath, true);
            }
        }
    }
}
