using Cymevio.Business.Framework;
using Cymevio.Common.Framework;

namespace Cymevio.Scripting.Engine
{
    /// <summary>
    /// Runs "ext." extension statements for the script engines, with their project and output
    /// services.
    /// </summary>
    public class ExtensionEngine : Cymevio.Database.Query.Engine.ExtensionEngine
    {
        public ExtensionEngine(IProjectService projectService, IOutputService outputService)
            : base(projectService, outputService)
        {
        }
    }
}
