/*
 * Gives NFolderFileManager a settable temporary work directory through its base class.
 */
using Cymevio.Business.Data.Project;

namespace Cymevio.Business.Framework.Project
{
    public class NBaseFileManager
    {
        public string TempWorkDir { get; set; }
    }

    public partial class NFolderFileManager : NBaseFileManager, IProject, IProjectFileSystem
    {
    }
}
