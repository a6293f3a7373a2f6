/*
 * Picks and builds a script engine from a file name, a script type, or a database provider. The
 * file-name overload maps the extension to a ScriptEngineType and passes it to the three-argument
 * overload. That overload sends workflow and pivot requests to their own engines and otherwise
 * chooses by the provider's runtime type and then its ProviderType. The overload that also takes a
 * Language dispatches on the type, using that language for the .NET scripting engines. Engines
 * derived from BaseNetScriptEngine have Init called on some paths before being returned.
 */
using System;
using Cymevio.Scripting.Framework;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Jql;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Database.Query.Engine;

namespace Cymevio.Scripting.Engine
{
    using Language = Cymevio.Language.Framework.Language;
    public class ScriptEngineFactory
    {
        public static ScriptEngineType GetScriptEngineType(string fileName)
        {
            string extt = System.IO.Path.GetExtension(fileName);
            // Matching uses case-sensitive EndsWith, tested in order with the first match winning.
            // For example, "flow.wfl" gives Workflow, "data.json" gives MongoDB, and "DATA.JSON"
            // or "notes.txt" gives None.
            if (fileName.EndsWith(".jql")) return ScriptEngineType.JQL;
            else if (fileName.EndsWith(".wfl")) return ScriptEngineType.Workflow;
            else if (fileName.EndsWith(".pql")) return ScriptEngineType.Pivot;
            else if (fileName.EndsWith(".json") || fileName.EndsWith(".jql")) return ScriptEngineType.MongoDB;
            else return ScriptEngineType.None;
        }
        public static IScriptEngine CreateEngine(string fileName, IMainService mainService, IProjectService projectService
            , DatabaseProvider provider)
        {
            ScriptEngineType setype = GetScriptEngineType(fileName);
            // A name that maps to None still yields an engine, since the overload below then
            // chooses by provider.
            return CreateEngine(setype, mainService, projectService, provider);
        }
        public static IScriptEngine CreateEngine(ScriptEngineType setype, IMainService mainService, IProjectService projectService
            , DatabaseProvider provider)
        {
            // Workflow and pivot requests get their own engines; otherwise the recomputed setype is
            // not used afterwards, the engine is chosen from the provider, and a null provider gets a plain SQL engine.
            if (setype == ScriptEngineType.Workflow)
                return new WorkflowQueryEngine(mainService, projectService, provider);
            if (setype == ScriptEngineType.Pivot)
                return new PivotQueryEngine(mainService, projectService, provider);
            if (setype == ScriptEngineType.None && provider != null)
                setype = GetScriptEngineType(provider);
            // Runtime type is tested before ProviderType, and a MongoProvider returns before the
            // NoSqlProvider test is reached. Engines returned on these first three paths are not
            // initialised here.
            if (provider == null)
                return new SqlQueryEngine(mainService, projectService, provider);
            else  if (provider is MongoProvider)
                return new MongoQueryEngine(mainService, projectService, provider);
            else if (provider is NoSqlProvider)
                return new JqlQueryEngine(mainService, projectService, provider);
            else
            {
                IScriptEngine engine = null;
                
                switch (provider.ProviderType)
                {
                    // A provider reporting ProviderType.MongoDB without being a MongoProvider
                    // instance still gets a Mongo engine here.
                    case ProviderType.MongoDB:
                        engine = new MongoQueryEngine(mainService, projectService, provider);
                        break;
                    default:
                        engine = new SqlQueryEngine(mainService, projectService, provider);
                        break;
                }

                // Init runs only for engines derived from BaseNetScriptEngine built in this
                // branch.
                BaseNetScriptEngine net = engine as BaseNetScriptEngine;
                if (net != null)
                {
                    net.Init();
                }

                return engine;
            }
        }
        public static ScriptEngineType GetScriptEngineType(DatabaseProvider provider)
        {
            // The provider must not be null, because QueryLanguage is read without a check. A
            // query language other than SQL, JQL or PQL maps to None.
            if (provider.QueryLanguage == Database.Provider.Query.NQueryLanguage.SQL)
                return ScriptEngineType.SQL;
            else if (provider.QueryLanguage == Database.Provider.Query.NQueryLanguage.JQL)
                return ScriptEngineType.JQL;
            else if (provider.QueryLanguage == Database.Provider.Query.NQueryLanguage.PQL)
                return ScriptEngineType.Pivot;
            else return ScriptEngineType.None;
        }
        public static IScriptEngine CreateEngine(ScriptEngineType setype, Language slang, IMainService mainService, IProjectService projectService, DatabaseProvider provider)
        {
            // A None type is resolved from the provider first, so a null provider must not come
            // with None.
            if (setype == ScriptEngineType.None)
                setype = GetScriptEngineType(provider);
            // A MongoProvider always gets a Mongo engine whatever the requested type, and that
            // engine skips the DbProvider assignment and Init below.
            if (provider is MongoProvider)
               return new MongoQueryEngine(mainService, projectService, provider);
            IScriptEngine engine = null;
            // Types with no case, None among them, get a plain SQL engine, as in the
            // three-argument overload.
            switch(setype)
            {
                // LinqToMongoDB, CSharpCommon and VBNetCommon all build the same engine class, so
                // the slang argument, not the type, decides which script builder it uses.
                case ScriptEngineType.LinqToMongoDB:
                case ScriptEngineType.CSharpCommon:
                    engine = new NetScriptingEngine(slang, provider);
                    break;
                case ScriptEngineType.VBNetCommon:
                    {
                        engine = new NetScriptingEngine(slang, provider);
                    }
                    break;
               
                case ScriptEngineType.LinqToXml:
                    {
                        engine = new LinqToXmlScriptingEngine(slang, provider);
                    }
                    break;
                case ScriptEngineType.LinqToDataSet:
                    {
                        engine = new LinqToDbScriptingEngine(slang, provider);
                    }
                    break;

                case ScriptEngineType.SQL:
                    {
                        engine = new SqlQueryEngine(mainService, projectService, provider);
                    }
                    break;
                case ScriptEngineType.MongoDB:
                // JSON and MongoDB requests share the Mongo engine.
                case ScriptEngineType.JSON:
                    {
                        engine = new MongoQueryEngine(mainService, projectService, provider);
                    }
                    break;
                case ScriptEngineType.JQL:
                    {
                        engine = new JqlQueryEngine(mainService, projectService, provider);
                    }
                    break;
                case ScriptEngineType.Pivot:
                    engine = new PivotQueryEngine(mainService, projectService, provider);
                    break;
                case ScriptEngineType.Workflow:
                    engine = new WorkflowQueryEngine(mainService, projectService, provider);
                    break;
                case ScriptEngineType.GraphQL:
                    engine = new GraphQLQueryEngine(mainService, projectService, provider);
                    break;
                default:
                    engine = new SqlQueryEngine(mainService, projectService, provider);
                    break;



            }
            // Every engine built by the switch gets the provider through DbProvider, even those
            // that already took it in their constructor.
            engine.DbProvider = provider;

            // Only .NET scripting engines need Init, which runs after DbProvider has been set.
            if (engine is BaseNetScriptEngine)
            {
                BaseNetScriptEngine net = engine as BaseNetScriptEngine;
                if (net != null)
                {
                    net.Init();
                }
            }

            return engine;
        }
    }
}
