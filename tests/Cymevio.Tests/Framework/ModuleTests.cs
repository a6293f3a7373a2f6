using System.Linq;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Editing.Module;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.Framework
{
    public class ModuleTests
    {
        /// <summary>
        /// EditingModule as Database Master adds it: Init gives its commands, View the execute
        /// command. The copy AppCommandManager.GetModule takes for one connection and object has
        /// its own commands, bound to the copy and the connection; the shared module stays unbound.
        /// </summary>
        [Fact]
        public void CloneHasItsOwnCommandsForTheConnection()
        {
            var module = new EditingModule();
            module.Init(null, null, null);
            var cd = ConnectionData.NewConnectionData();
            var parent = new ProjectItem { Name = "Orders.editor" };

            var copy = module.Clone(cd, parent);

            Assert.Equal(new[] { "New", "Edit", "View" }, copy.Commands.Select(c => c.Name));
            Assert.Same(copy.Commands[2], copy.ExecuteCommand);
            Assert.Same(parent, copy.Data);
            Assert.All(copy.Commands, c => Assert.True(c.ParentModule == copy && c.Connection == cd && !module.Commands.Contains(c)));
            Assert.All(module.Commands, c => Assert.True(c.ParentModule == module && c.Connection == null));
        }
    }
}
