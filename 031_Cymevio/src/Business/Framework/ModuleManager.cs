using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;
using System.IO;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Module attribute to mark a module
    /// </summary>
    public class ModuleAttribute : Attribute
    {
        /// <summary>
        /// Constructs a module attribute
        /// </summary>
        public ModuleAttribute(string moduleName, string storageName)
        {
            this.ModuleName = moduleName;
            this.StorageName = storageName;
        }

        /// <summary>
        /// Module Name
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Storage Name
        /// </summary>
        public string StorageName { get; set; }
    }

    /// <summary>
    /// Class to manage modules in a plugin manner
    /// </summary>
    public class ModuleManager
    {
        /// <summary>
        /// List of modules to compose via MEF
        /// </summary>
        [ImportMany(typeof(IModule))]
        private IEnumerable<IModule> modules = new List<IModule>();

        /// <summary>
        /// Loads modules
        /// </summary>
        public IEnumerable<IModule> LoadModules(string moduleNames)
        {
            var catalog = new AggregateCatalog();

            // Get the directory where the application is executing
            string startUpPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Only the empty string selects the default *.Main.exe and *.Main.dll patterns; null
            // does not equal it and reaches Split.
            if (moduleNames == string.Empty)
            {
                var mainExeCatalog = new DirectoryCatalog(startUpPath, "*.Main.exe");
                catalog.Catalogs.Add(mainExeCatalog);

                var mainDllCatalog = new DirectoryCatalog(startUpPath, "*.Main.dll");
                catalog.Catalogs.Add(mainDllCatalog);
            }
            else
            {

                // A pipe takes priority as separator; commas are tried only when no pipe occurs,
                // so "A.dll|B,C.dll" yields "A.dll" and "B,C.dll".
                string[] parts = moduleNames.Split('|');

                if (parts.Length <= 1)
                {
                    parts = moduleNames.Split(',');
                }

                // Each entry is used untrimmed as a file search pattern in the executable's
                // folder, so wildcards work.
                foreach (string str in parts)
                {
                    var mainExeCatalog = new DirectoryCatalog(startUpPath, str);
                    catalog.Catalogs.Add(mainExeCatalog);
                }
            }

            // Create the CompositionContainer with the parts in the catalog
            CompositionContainer container = new CompositionContainer(catalog);
            // Composition fills the ImportMany field from every catalog; the returned sequence is
            // that field.
            container.ComposeParts(this);

            return modules;
        }
    }
}
