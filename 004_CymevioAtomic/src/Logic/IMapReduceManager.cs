/*
 * Declares one entry point that runs a map-reduce job over a database provider with config and
 * code.
 */
using System.Collections.Generic;
using Cymevio.Atomic.Core;
using Cymevio.Database.Provider;

namespace Cymevio.Atomic.Logic
{
    public interface IMapReduceManager
    {
        void Execute(DatabaseProvider provider, AtomicConfig config, string map, string reduce,string final,List<string> codeList);
    }
}
