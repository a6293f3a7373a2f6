using Cymevio.Business.Data;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Summary description for BaseAppCommandGroup.
    /// </summary>
    internal class BaseAppCommandGroup
    {
        /// <summary>
        /// Internal and empty; construction has no effect.
        /// </summary>
        public BaseAppCommandGroup()
        {
        }
    }
}
