/*
 * Reuses DocumentModule's commands and item lookup but declares the Neo4J object type; the name,
 * titles and icons keep the values the base constructor set.
 */
using System.ComponentModel.Composition;
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class Neo4JNodeModule : DocumentModule
    {
        public Neo4JNodeModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            Priority = 2;
            DbObjectType = DbObjectType.Neo4J;
            ConnectionRequired = true;
            ViewPreview = false;
        }
    }
}
