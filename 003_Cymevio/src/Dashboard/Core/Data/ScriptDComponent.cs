/*
 * Script component titled "Script1". Given a module name, it maps "R" to "RSta" and uses the
 * result as the module and in the subtitle, for example "RSta Script".
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;

    [Serializable]
    public class ScriptDComponent : BaseDComponent
    {
        public ScriptDComponent()
        {
            Title = "Script1";
        }

        public ScriptDComponent(string modName)
        {
            if (modName == "R")
            {
                modName = "RSta";
            }
            this.Title = "Script1";
            this.SubTitle = modName + " Script";
            this.ModuleName = modName;
        }
    }

}
