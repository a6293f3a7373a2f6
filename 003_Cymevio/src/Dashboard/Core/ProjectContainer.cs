/*
 * Holds a replaceable list of project managers, which starts empty. The setter accepts any list.
 */
using Cymevio.Business.Logic;
using System.Collections.Generic;

namespace Cymevio.Dashboard.Core
{
    public class ProjectContainer
    {
        public List<ProjectManager> Projects { get { return _Projects; } set { _Projects = value; } }
        private List<ProjectManager> _Projects = new List<ProjectManager>();
    }
}
