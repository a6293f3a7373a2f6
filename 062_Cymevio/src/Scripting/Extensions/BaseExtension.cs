using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Business.Framework;


namespace Cymevio.Scripting.Extensions
{
    /// <summary>
    /// All three services stay null until assigned. IOExtension guards against that with ?., but
    /// ProjectExtension dereferences ProjectService directly.
    /// </summary>
    public class BaseExtension : IScriptExtension
    {
        // To use this base class your custom extension class should inherit from this class.
        public IOutputService OutputService { get; set; }
        public IProjectService ProjectService { get; set; }
        public DatabaseProvider DbProvider { get; set; }
    }
}
