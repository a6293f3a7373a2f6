using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Cymevio.Business.Framework;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class ModuleLoadTests
    {
        // AppInfo.Modules of BizApp Studio (015 Program.cs).
        const string Modules = "Cymevio.Business.Charting.Main.dll|Cymevio.Business.Reporting.Main.dll|Cymevio.Business.Web.Main.dll|Cymevio.Business.DataSet.Main.dll|Cymevio.Dashboard.Main.dll|Cymevio.Business.Table.Main.dll|Cymevio.Business.Search.Main.dll|Cymevio.Business.Editing.Main.dll";

        /// <summary>
        /// ModuleManager.LoadModules composes the IModule exports of each DLL the string names, from the folder of the
        /// core. Its MEF catalogs read every member of every type, which Mono can't for the WPF types in these DLLs,
        /// so the same composition runs here over each DLL's exported types.
        /// </summary>
        [Theory]
        [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)]
        public void DllExportsItsModules(int index)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(ModuleManager).Assembly.Location), Modules.Split('|')[index]);
            var exported = Types(Assembly.LoadFrom(file)).Where(t => t.IsDefined(typeof(ExportAttribute), false));
            var modules = new CompositionContainer(new TypeCatalog(exported)).GetExportedValues<IModule>();
            Assert.NotEmpty(modules);
            Assert.All(modules, m => Assert.False(string.IsNullOrEmpty(((BaseModule)m).ModuleName)));
        }

        // The types Mono can load (those built on WPF or Workflow types it lacks are left out, as MEF leaves them).
        static Type[] Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
        }
    }
}
