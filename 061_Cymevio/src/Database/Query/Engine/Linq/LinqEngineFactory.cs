/*
 * Maps a ScriptEngineType to a manager instance and initializes it. CSharpCommon and VBNetCommon
 * both yield a CommonScriptManager whose builder is then chosen by slang, so the language argument
 * decides between C# and VB.NET.
 */
namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqEngineFactory
    {
        public static IScriptEngine CreateEngine(ScriptEngineType type, ScriptLanguage slang)
        {
            IScriptEngine engine = null;

            switch (type)
            {
                case ScriptEngineType.CSharpCommon:
                    engine = new CommonScriptManager(slang);
                    break;

                case ScriptEngineType.VBNetCommon:
                    engine = new CommonScriptManager(slang);
                    break;

                case ScriptEngineType.FSharpCommon:
                    engine = new FSharpScriptEngine(slang);
                    break;

                case ScriptEngineType.LinqToEF:
                    engine = new LinqToEFManager(slang);
                    break;               

                case ScriptEngineType.LinqToXml:
                    engine = new LinqToXmlManager(slang);
                    break;

                case ScriptEngineType.LinqToDataSet:
                    engine = new LinqToDataSetManager(slang);
                    break;
                // For LinqToSql, LinqToMongoDB, CSharpR and any unlisted value, engine stays null
                // and null is returned.
                case ScriptEngineType.LinqToSql:
                    break;

                case ScriptEngineType.LinqToMongoDB:
                    break;
                case ScriptEngineType.CSharpR:
                    break;

            }

            // Init runs only when the engine derives from BaseScriptManager; a null engine skips
            // it.
            var eng = engine as BaseScriptManager;
            if (eng != null) eng.Init();
            return engine;
        }
    }
}
