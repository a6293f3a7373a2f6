using Cymevio.Business.Framework;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine.Jql;

namespace Cymevio.Scripting.Framework
{
    /// <summary>
    /// The engine of MongoDB query scripts (.json / .monjson): statements in the MongoDB shell
    /// syntax, run like JQL against the Mongo provider.
    /// </summary>
    public class MongoQueryEngine : JqlQueryEngine
    {
        public MongoQueryEngine(IMainService mainService, IProjectService projectService, DatabaseProvider provider)
            : base(mainService, projectService, provider)
        {
        }
    }
}
