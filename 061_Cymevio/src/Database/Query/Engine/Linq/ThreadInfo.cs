/*
 * Carries the provider, language, application path and temporary assembly path from Init(object[])
 * to the background worker.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.Engine.Linq {
    public class ThreadInfo {
        public string appPath;
        public string AssPath;
        public ScriptLanguage lang;
        public DatabaseProvider provider;

        public ThreadInfo() {
        }
    }
}
