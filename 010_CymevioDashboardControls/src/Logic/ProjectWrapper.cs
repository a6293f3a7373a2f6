using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Charting.Main.Logic
{
    /// <summary>
    /// A project item together with the project service that stores it, handed to a viewer as
    /// its data object.
    /// </summary>
    public class ProjectWrapper
    {
        public ProjectWrapper(ProjectItem projectItem, IProjectService projectService)
        {
            ProjectItem = projectItem;
            ProjectService = projectService;
        }

        public ProjectItem ProjectItem { get; private set; }

        public IProjectService ProjectService { get; private set; }
    }
}
