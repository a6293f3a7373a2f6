/*
 * Configures a job by setting the data mapping's query options to the string ".log | .txt" during
 * Init.
 */
using Cymevio.Atomic.Core;
using Cymevio.Atomic.Core.Base;
using log4net;

namespace Cymevio.Atomic.Computing
{
    public class FileAtomicConfiguration : ConfigBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FileAtomicConfiguration));

        public override void Init(AtomicConfig fsAtomicConfig)
        {
            fsAtomicConfig.DataMapping.QueryOptions = ".log | .txt";
        }
    }
}
