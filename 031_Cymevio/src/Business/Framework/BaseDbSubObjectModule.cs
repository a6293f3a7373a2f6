/*
 * Base for database sub-object modules that only turns ProjectStorage off at construction and adds
 * no item lookup.
 */
using Cymevio.Business.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Summary description for BaseDbSubObjectModule.
    /// </summary>
    public class BaseDbSubObjectModule : BaseModule
    {
        #region Constructors
        public BaseDbSubObjectModule()
        {
            ProjectStorage = false;
        }
        #endregion
    }
}
