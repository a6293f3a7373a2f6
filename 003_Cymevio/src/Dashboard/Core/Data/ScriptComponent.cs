/*
 * Script component. The parameterless constructor sets the title "Script1", while the other takes
 * a module name and maps "R" to "RSta", and both enable transforms.
 */
namespace Cymevio.Dashboard.Core.Data
{
    using System;

    [Serializable]
    [Obsolete]
    public class ScriptComponent : BaseDComponent
    {
        public ScriptComponent()
        {
            this.Title = "Script1";
            this.CanTransform = true;
        }

        public ScriptComponent(string modName)
        {
            if (modName == "R")
            {
                modName = "RSta";
            }
            this.ModuleName = modName;
            this.CanTransform = true;
        }
    }
}
