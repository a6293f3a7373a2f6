/*
 * Lets the user pick an executable path for the owning module and saves it in the configuration
 * service. The key is built from the module name, so each module keeps its own path. The current
 * value is read first and passed to the browse dialog as its starting value.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Scripting.Controls
{
    public class ExePathSelectionCmd : BaseAppCommand
    {
        public ExePathSelectionCmd(BaseModule parentModule)
            : base(parentModule)
        {
            ParentModule = parentModule;

            Name = "ExePathSelectionCmd";
            Title = "Settings";
            TitleShort = "Settings";
            Tooltip = "Settings";
            ItemIcon = global::Cymevio.Common.ImageLib.Settings16;

            CommandType = AppCommnadType.CommonCommand;
            DataSourceOption = DataSourceOption.Never;
            ModuleName = parentModule.ModuleName;
            CanAddMore = true;            
        }

        public override bool OnClick(object sender, object obj)
        {
            // The module name plus "ExePath" gives the key, e.g. module "Python" reads and writes
            // "PythonExePath".
            string pathKey = ModuleName + "ExePath";
            IConfigService cs = ifsp.GetService<IConfigService>();
            string exePathValue = cs.GetValue(pathKey);

            string path = BrowseExePathDialog.Show(null, ModuleName, exePathValue, ims);
            // A null or empty result, such as a cancelled dialog, leaves the stored value
            // untouched.
            if (!string.IsNullOrEmpty(path))
            {
                cs.SetValue(pathKey, path);
            }
           
            return true;
        }
    }
}
