using System.ComponentModel.Composition;
using System.Linq;
using Cymevio.Business.Framework;
using Xunit;

namespace Cymevio.Tests.DatabaseWin
{
    public class ModuleLoadTests
    {
        [Fact]
        public void LoadsEveryExportedModule()
        {
            var exported = typeof(Cymevio.Database.Main.TableModule).Assembly.GetTypes()
                .Where(t => t.GetCustomAttributes(typeof(ExportAttribute), false).Cast<ExportAttribute>().Any(a => a.ContractType == typeof(IModule)))
                .Select(t => t.FullName).OrderBy(n => n).ToList();
            var loaded = new ModuleManager().LoadModules("Cymevio.Database.Win.dll").Select(m => m.GetType().FullName).OrderBy(n => n).ToList();
            Assert.Equal(exported, loaded);
        }
    }
}
