using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.CmdRunner.Core.Logic;
using Cymevio.CmdRunner.Core.Model;
using Cymevio.CmdRunner.Module;
using Xunit;

namespace Cymevio.Tests.CommandRunner
{
    // New BatFile, a new list run before it is saved, and Continue on a run of Running Lists, with
    // the modules cloned as the shell binds them and the shell's project service.
    public class BatFileAndRunningListsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cmdrunner_" + Guid.NewGuid().ToString("N"));
        private readonly ProjectService ps = new ProjectService(new AppInfo(), null);

        public BatFileAndRunningListsTests()
        {
            Directory.CreateDirectory(dir);
            ps.NewProject(Path.Combine(dir, "lists.cmdproj"), string.Empty);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            foreach (ProcessExecuter pe in ProcessExecuterContainer.Instance.Items)
                File.Delete(pe.LogFile);
            ProcessExecuterContainer.Instance.Items.Clear();
        }

        private BaseModule Module(BaseModule module)
        {
            module.Init(null, null, ps);
            return module.Clone(null, null);
        }

        private static ProcessExecuter Run(BaseAppCommand cmd, ProjectService ps, ProjectItem item)
        {
            // AppCommandManager.ExecuteItem: the item is loaded with the command's data type, then OnClick.
            int count = ProcessExecuterContainer.Instance.Items.Count;
            Assert.True(ps.LoadItem(item, cmd.DataType));
            Assert.True(cmd.OnClick(null, item));
            ProcessExecuter pe = ProcessExecuterContainer.Instance.Items[count];
            DateTime until = DateTime.Now.AddSeconds(30);
            while (pe.Statuses.Any(s => s.State <= ProcessState.Running) && DateTime.Now < until)
                Thread.Sleep(50);
            Assert.All(pe.Statuses, s => Assert.Equal(ProcessState.Finished, s.State));
            return pe;
        }

        [Fact]
        public void NewBatFileAddsTheChosenFilesAsLinkedItems()
        {
            BaseModule module = Module(new BatFileModule());
            string[] bats = { Path.Combine(dir, "a.bat"), Path.Combine(dir, "b.bat") };
            foreach (string bat in bats)
                File.WriteAllText(bat, "echo hi\n");

            // The user picks both files in the open dialog (Mono's own file dialog).
            bool added = false;
            Tests.DatabaseWin.Shell.FileDialogs(() => added = module.Commands.Single(c => c.Name == "NewBatFile").OnClick(null, (object)null), string.Join(" ", bats.Select(b => "\"" + b + "\"")));
            Assert.True(added);

            var items = ps.GetItems(BatFileModule.Storage_Name, "").Cast<ProjectItem>().ToList();
            Assert.Equal(bats, items.Select(i => i.FullPath).OrderBy(p => p));
            Assert.All(items, i => Assert.True(i.FileLink));
            Assert.Equal(items, module.Items.Cast<ProjectItem>());
        }

        [Fact]
        public void NewListRunsBeforeItIsSaved()
        {
            BaseModule module = Module(new CommandListModule());
            BaseAppCommand newCmd = module.Commands.Single(c => c.Name == "NewProcess");
            // As ExecuteItem makes a model command's item: added empty, with a new instance of the data type.
            ProjectItem item = ps.AddItem(newCmd.ModuleName, newCmd.DataType, null, null, newCmd.DataSourceOption, newCmd.FileExtension, null);
            item.Data = Activator.CreateInstance(newCmd.DataType);
            ((ProcessDefinitionContainer)item.Data).Items.Add(new ProcessDefinition { Process = "echo", Arguments = "unsaved list" });

            ProcessExecuter run = Run(module.Commands.Single(c => c.Name == "Execute"), ps, item);
            Assert.Contains("unsaved list", File.ReadAllText(run.LogFile));
        }

        [Fact]
        public void ContinueRunsTheRunsListAgain()
        {
            var list = new ProcessDefinitionContainer();
            list.Items.Add(new ProcessDefinition { Process = "echo", Arguments = "run again" });
            var first = new ProcessExecuter { Title = "again.cmdlist" };
            ProcessExecuterContainer.Instance.Items.Add(first);
            first.DoStart(list);

            // Running Lists' Continue (an Executeproclist, as CommandRunnerModule.Init makes it: the
            // module itself can't be made under Mono, its ControlType is WPF) on the run as its
            // status control hands it on.
            var cont = new Executeproclist();
            cont.Init(null, null, ps);
            ProcessExecuter again = Run(cont, ps, new ProjectItem { Name = first.Title, Data = first });
            Assert.NotSame(first, again);
            Assert.Equal(list.Items, again.Items);
            Assert.Contains("run again", File.ReadAllText(again.LogFile));
        }
    }
}
