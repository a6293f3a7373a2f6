/*
 * Adds nothing to the base SQL export engine; its constructor only passes the provider and script
 * export settings on.
 */
namespace Cymevio.Database.Logic.Export
{
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Shared.Settings;

    public class SQLiteSqlExportEngine : BaseSqlExportEngine
    {

        public SQLiteSqlExportEngine(DatabaseProvider provider, ScriptExportSettings options) : base(provider, options)
        {

        }
    }
}
