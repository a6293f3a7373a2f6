/*
 * Empty class holding only a parameterless constructor.
 */
using System.Data.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Query;

namespace Cymevio.Database.Provider.Apache
{
    public class ApacheIgniteProvider
    {
        public ApacheIgniteProvider()
        {
        }
    }
}
