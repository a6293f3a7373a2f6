/*
 * Drives the Command Runner's modules the way the shell does, against real child processes. Each
 * test gets its own temporary folder holding a project file, and runs are read back through the
 * process-wide ProcessExecuterContainer singleton. Start appends one run to that container and
 * returns it, WaitForEnd polls that run's statuses, and Status and Log read results through the
 * same view models the UI uses. Dispose removes the folder and every registered run's log file,
 * then empties the container so later tests start from an empty list.
 */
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
using Cymevio.CmdRunner.Core.ViewModel;
using Cymevio.CmdRunner.Module;
using Xunit;

namespace Cymevio.Tests.CommandRunner
{
    // Command Runner through its modules and the shell's project service, as the shell's command
    // manager runs a command: load the item with the command's data type, then OnClick.
    public class CommandRunnerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives every test its own folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cmdrunner_" + Guid.NewGuid().ToString("N"));

        public CommandRunnerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The container is shared by every test in the process. Clearing it after deleting the
            // log files stops one test's runs from leaking into the next.
            Directory.Delete(dir, true);
            foreach (ProcessExecuter pe in ProcessExecuterContainer.Instance.Items)
                File.Delete(pe.LogFile);
            ProcessExecuterContainer.Instance.Items.Clear();
        }

        /// <summary>
        /// Both modes use the same jobs.cmdproj path. A project created and saved with create set
        /// to true can be reopened here with create set to false, as a restarted shell would do.
        /// </summary>
        private ProjectService Project(bool create)
        {
            var ps = new ProjectService(new AppInfo(), null);
            string file = Path.Combine(dir, "jobs.cmdproj");
            if (create)
                ps.NewProject(file, string.Empty);
            else
                ps.OpenProject(file, string.Empty);
            return ps;
        }

        private static T Module<T>(ProjectService ps) where T : BaseModule, new()
        {
            var module = new T();
            module.Init(null, null, ps);
            return module;
        }

        private static BaseAppCommand Command(BaseModule module, string name)
        {
            // Single throws unless exactly one command has this name, so a renamed or duplicated
            // command fails the test here.
            return module.Commands.Single(c => c.Name == name);
        }

        // Starts the item as the shell does; the run it registers.
        private static ProcessExecuter Start(ProjectService ps, BaseAppCommand cmd, ProjectItem item)
        {
            // The new run's index is the count taken before the click. This relies on OnClick
            // appending exactly one executer to the end of the container.
            int count = ProcessExecuterContainer.Instance.Items.Count;
            Assert.True(ps.LoadItem(item, cmd.DataType));
            cmd.OnClick(null, item);
            return ProcessExecuterContainer.Instance.Items[count];
        }

        private static ProcessExecuter WaitForEnd(ProcessExecuter pe)
        {
            // Relies on ProcessState ordering every end state (Finished, Stopped, Skipped, Failed)
            // after Running. A Pending or Running status keeps the wait going.
            WaitFor(() => pe.Statuses.All(s => s.State > ProcessState.Running));
            return pe;
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls every 50 ms for up to 30 s. The final check after the loop turns a timeout
            // into a failed assert instead of a hang.
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until)
                Thread.Sleep(50);
            Assert.True(done());
        }

        private static ProcessStatus[] Status(ProcessExecuter pe)
        {
            // Reads the statuses through ProcessStatusViewModel, so the test sees the rows the
            // status view would list.
            return new ProcessStatusViewModel(pe.Statuses).Items.Cast<ProcessStatus>().ToArray();
        }

        private static string Log(ProcessExecuter pe)
        {
            return File.ReadAllText(new ProcessLogViewModel(pe).LogFile);
        }

        // As the list editor's Save stores it.
        private static void Save(ProjectService ps, ProjectItem item)
        {
            ps.SaveFile(item.ModuleName, item.Name, item.Serialize<ProcessDefinitionContainer>(), null, null);
        }

        private static ProcessDefinition Program(string process, string arguments)
        {
            return new ProcessDefinition { Process = process, Arguments = arguments };
        }

        [Fact]
        public void CommandListIsSavedReloadedRunStoppedAndRunAgain()
        {
            // New is a model command: the shell adds an item of its data type and opens the editor on it.
            ProjectService ps = Project(true);
            BaseAppCommand cmd = Command(Module<CommandListModule>(ps), "NewProcess");
            // A model command does not run anything on click. The test therefore adds the item and
            // creates its data itself, as the shell would.
            Assert.Equal(AppCommnadType.APP_CMD_MODEL, cmd.CommandType);
            ProjectItem item = ps.AddItem(cmd.ModuleName, cmd.DataType, null, null, cmd.DataSourceOption, cmd.FileExtension, null);
            // The command's DataType must be ProcessDefinitionContainer, or this cast fails.
            var list = (ProcessDefinitionContainer)(item.Data = Activator.CreateInstance(cmd.DataType));
            list.Items.Add(Program("echo", "first program"));
            list.Items.Add(Program("sh", "-c \"echo second program\""));
            Save(ps, item);

            // A fresh ProjectService reads the saved file back, so the Execute run below uses only
            // what Save persisted.
            ps = Project(false);
            CommandListModule module = Module<CommandListModule>(ps);
            BaseAppCommand execute = Command(module, "Execute");
            // Single proves that exactly one item survived the save and reopen.
            item = (ProjectItem)module.GetItems().Single();
            ProcessExecuter run = WaitForEnd(Start(ps, execute, item));
            // LoadItem, called inside Start, filled item.Data from the file with the programs in
            // their saved order.
            Assert.Equal(new[] { "echo", "sh" }, ((ProcessDefinitionContainer)item.Data).Items.Select(p => p.Process));
            Assert.All(Status(run), s => Assert.Equal(ProcessState.Finished, s.State));
            Assert.All(Status(run), s => Assert.Equal(0, s.ExitCode));
            string log = Log(run);
            // The programs run one after another. The first program's output must come before the
            // second's, and the full log is passed as the message when this fails.
            Assert.True(log.IndexOf("first program") < log.IndexOf("second program"), log);
            Assert.Contains("Exit code: 0", log);

            // A long program is stopped (the status view's Stop); the rest is skipped. Then it runs again.
            ((ProcessDefinitionContainer)item.Data).Items.Insert(0, Program("sleep", "30"));
            // Saved first so that the item Start loads holds three programs, which the three
            // states asserted below confirm.
            Save(ps, item);
            ProcessExecuter longRun = Start(ps, execute, item);
            // Cancel is sent only once the sleep process is running, so the test stops a live
            // process rather than one that has not started.
            WaitFor(() => longRun.Statuses[0].State == ProcessState.Running);
            longRun.Cancel();
            WaitForEnd(longRun);
            Assert.Equal(new[] { ProcessState.Stopped, ProcessState.Skipped, ProcessState.Skipped }, Status(longRun).Select(s => s.State).ToArray());
            // A stopped process has no exit code, so the status keeps null rather than a number.
            Assert.Null(Status(longRun)[0].ExitCode);

            ((ProcessDefinitionContainer)item.Data).Items.RemoveAt(0);
            Save(ps, item);
            // After a cancelled run, the same command and item must run the remaining two programs
            // to Finished.
            Assert.All(Status(WaitForEnd(Start(ps, execute, item))), s => Assert.Equal(ProcessState.Finished, s.State));
        }

        [Fact]
        public void BatFileIsAddedAndRun()
        {
            ProjectService ps = Project(true);
            BatFileModule module = Module<BatFileModule>(ps);
            string bat = Path.Combine(dir, "my job.bat");
            // The file name contains a space, and the script ends with exit 5 so a non-zero exit
            // code can be checked.
            File.WriteAllText(bat, "echo from the bat file\nexit 5\n");

            // As New BatFile adds a picked file: a linked project item.
            var item = new ProjectItem { Name = Path.GetFileName(bat), ModuleName = BatFileModule.Module_Name, FileLink = true, FullPath = bat, FilePath = bat };
            ps.AddItem(item);
            // Assert.Same checks that the module lists the very instance added to the project, not
            // a copy.
            Assert.Same(item, module.GetItems().Single());

            int count = ProcessExecuterContainer.Instance.Items.Count;
            // Execute is called on the module directly, and the new run again sits at the index
            // counted before it.
            module.Execute(item);
            ProcessExecuter run = WaitForEnd(ProcessExecuterContainer.Instance.Items[count]);
            // A single bat file gives a single status. Its exit code, 5, is recorded as returned
            // rather than mapped to a pass or fail.
            Assert.Equal(5, Status(run).Single().ExitCode);
            Assert.Contains("from the bat file", Log(run));
        }

        // A failing program stops the list: with no ErrorCodes any exit code but 0 fails, with
        // ErrorCodes only those do. Run as the editor's "Run selected" runs it.
        [Theory]
        [InlineData(3, null, true)]
        [InlineData(3, 5, false)]
        [InlineData(5, 5, true)]
        public void FailingProgramStopsTheList(int exitCode, int? errorCode, bool fails)
        {
            // The list is built in memory and started directly, with no project or module
            // involved.
            var list = new ProcessDefinitionContainer();
            list.Items.Add(Program("sh", "-c \"exit " + exitCode + "\""));
            list.Items.Add(Program("echo", "next"));
            if (errorCode != null)
                list.ErrorCodes.Add(errorCode.Value);
            var pe = new ProcessExecuter();
            // Registered in the container so that Dispose deletes this run's log file too.
            ProcessExecuterContainer.Instance.Items.Add(pe);
            pe.DoStart(list);
            WaitForEnd(pe);
            // For example, exit 3 with ErrorCodes {5} is not a listed error, so both programs
            // finish. Exit 5 with {5}, or exit 3 with no ErrorCodes, marks the first as Failed and
            // skips "echo next".
            var expected = fails ? new[] { ProcessState.Failed, ProcessState.Skipped } : new[] { ProcessState.Finished, ProcessState.Finished };
            Assert.Equal(expected, Status(pe).Select(s => s.State).ToArray());
            // The exit code is kept on the status even when the program is marked Failed.
            Assert.Equal(exitCode, Status(pe)[0].ExitCode);
        }
    }
}
