using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Database.Query.Engine
{
    public partial class ExtensionEngine
    {
        public ExtensionEngine()
        {
        }

        // Extensions that read the project or write output get the engine's services.
        public ExtensionEngine(IProjectService projectService, IOutputService outputService)
        {
            extManager = new ExtensionManager(projectService, outputService);
        }
    }
}
