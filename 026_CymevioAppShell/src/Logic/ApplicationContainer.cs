/*
 * Keeps one shared instance, created on first access, that holds the main frame and the module
 * list. It finds modules by name or by database object type, and it turns WinForms images into WPF
 * image sources. Module lookups read AppInfo.Instance.ModuleList rather than the Modules property.
 * GetItemImage picks a cache key and an image from its arguments or from the named module, then
 * caches each converted image under its key for later calls.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Cymevio.App.Shell.Logic
{
    public class ApplicationContainer
    {
        private static ApplicationContainer appcon;
        public static ApplicationContainer Instance
        {
            get
            {
                if (appcon == null)
                    appcon = new ApplicationContainer();

                return appcon;
            }
        }
        public MainFrame AppMainFrame { get; set; }
        public List<BaseModule> Modules { get; set; }

        /// <summary>
        /// Returns the first top-level module whose name matches exactly, or else the first direct
        /// submodule whose name matches without regard to case. Deeper levels are not searched, and
        /// the result is null when nothing matches.
        /// </summary>
        public BaseModule GetModuleByName(string moduleName)
        {
            foreach (BaseModule mod in AppInfo.Instance.ModuleList)
            {
                if (mod.ModuleName.Equals(moduleName))
                    return mod;

                foreach (BaseModule smod in mod.SubModules)
                {
                    if (smod.ModuleName.Equals(moduleName, StringComparison.OrdinalIgnoreCase))
                        return smod;
                }
            }

            return null;
        }

        /// <summary>
        /// Only top-level modules are checked, in list order, and submodules are skipped.
        /// </summary>
        public BaseModule GetModuleByDbObjectType(DbObjectType dbObjectType)
        {
            foreach (BaseModule mod in AppInfo.Instance.ModuleList)
            {
                if (mod.DbObjectType.Equals(dbObjectType))
                    return mod;
            }

            return null;
        }

        /// <summary>
        /// Entries are never removed, and the size argument only matters when a key is first
        /// cached.
        /// </summary>
        Dictionary<string, ImageSource> imageListCache_Small = new Dictionary<string, ImageSource>();

        /// <summary>
        /// Example: key "Default", type "Table", no image and size 16. The key becomes "Table", the
        /// named module supplies its ItemIcon, and that icon is converted and cached under "Table".
        /// Later calls with that type return the cached source.
        /// </summary>
        public ImageSource GetItemImage(string imageKey, string dboObjectType, string moduleName, System.Drawing.Image wfimg, int size)
        {
            if (imageKey == "Default")
                imageKey = "";

            if (dboObjectType == "None")
                dboObjectType = "";

            ImageSource imgsource = null;

            if (imageKey != "")
            {
                if (imageListCache_Small.TryGetValue(imageKey, out imgsource))
                {
                    return imgsource;
                }
            }

            if (imageKey == "")
            {
                imageKey += dboObjectType;
            }

            /* For Modules*/
            if (imageKey == "" && wfimg == null && dboObjectType != "")
                imageKey = dboObjectType;

            if (wfimg == null)
            {
                BaseModule module = ApplicationContainer.Instance.GetModuleByName(moduleName);
                if (module != null)
                {
                    if (imageKey == "")
                        imageKey = module.ModuleName;

                    if (size < 20)
                        wfimg = module.ItemIcon;
                    else if (size >= 20)
                        wfimg = module.LargeIcon;
                }
            }

            if (imageKey == "" && wfimg == null)
            {
                return null;
            }

            // An image that has no key is converted on every call and never cached.
            if (imageKey == "" && wfimg != null)
                return ImageUtil.CreateImageSource(wfimg);

            if (!imageListCache_Small.TryGetValue(imageKey, out imgsource))
            {
                if (wfimg == null)
                    return null;

                imgsource = ImageUtil.CreateImageSource(wfimg);
                imageListCache_Small.Add(imageKey, imgsource);
            }

            return imgsource;            
        }
    }
}
