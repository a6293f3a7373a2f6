/*
 * Bundles settings and provider into the single background-worker argument.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class ThreadInfo
    {
        public CodeFactorySettings settings;
        public DatabaseProvider provider;
    }
}
