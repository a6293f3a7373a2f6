/*
 * Adds to the script engine contract an editor language, a filter string and a way to set the
 * database provider.
 */
using Cymevio.Database.Provider;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine
{
    using Language = Cymevio.Language.Framework.Language;
    public interface IQueryScriptEngine : IScriptEngine
    {
        Language EditorType { get; }
        string Filter { get; }
        void SetProvider(DatabaseProvider provider);
    }
}
