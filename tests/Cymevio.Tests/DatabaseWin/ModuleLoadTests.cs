/*
 * Checks that ModuleManager loads from Cymevio.Database.Win.dll the same set of types that the
 * assembly exports under the IModule contract. The expected set comes from reflection, and both
 * sides are compared as lists of full names sorted alphabetically. Under Mono, one export cannot
 * be created, so the test instead expects a single composition error naming ScriptsModule and
 * checks that the others still compose.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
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
            var assembly = typeof(Cymevio.Database.Main.TableModule).Assembly;
            // Only Export attributes whose ContractType is exactly IModule count, so an export
            // declared under another contract, or with no contract type, is left out of the
            // expected list.
            var exported = assembly.GetTypes()
                .Where(t => t.GetCustomAttributes(typeof(ExportAttribute), false).Cast<ExportAttribute>().Any(a => a.ContractType == typeof(IModule)))
                .Select(t => t.FullName).OrderBy(n => n).ToList();
            // Type.GetType("Mono.Runtime") returns null on the .NET Framework, so this branch is
            // the Windows case.
            if (Type.GetType("Mono.Runtime") == null)
            {
                Assert.Equal(exported, new ModuleManager().LoadModules("Cymevio.Database.Win.dll").Select(m => m.GetType().FullName).OrderBy(n => n));
                return;
            }
            // Under Mono (no WPF) ScriptsModule's constructor makes sub-modules whose ControlType is a WPF editor; MEF then
            // fails the whole ImportMany, so LoadModules throws for that one export. Every other export is made.
            var ex = Assert.Throws<CompositionException>(() => new ModuleManager().LoadModules("Cymevio.Database.Win.dll"));
            // A single error confirms that only one export fails.
            Assert.Single(ex.Errors);
            Assert.Contains("PresentationFramework", ex.Message);
            Assert.Contains("'Cymevio.Database.Main.ScriptsModule'", ex.Message);
            // Each lazy export is created separately, and a CompositionException becomes "failed",
            // so the expected list gets exactly one "failed" in ScriptsModule's place.
            var made = new CompositionContainer(new AssemblyCatalog(assembly)).GetExports<IModule>()
                .Select(e => { try { return e.Value.GetType().FullName; } catch (CompositionException) { return "failed"; } });
            Assert.Equal(exported.Where(n => n != "Cymevio.Database.Main.ScriptsModule").Concat(new[] { "failed" }).OrderBy(n => n), made.OrderBy(n => n));
        }
    }
}
