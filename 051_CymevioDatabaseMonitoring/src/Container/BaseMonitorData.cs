/*
 * Declares an empty public class with only a parameterless constructor, holding no data or
 * behaviour of its own.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Common.Utility;
using Cymevio.Common.Framework;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container
{
    public class BaseMonitorData
    {
        public BaseMonitorData()
        {
        }
    }
}
