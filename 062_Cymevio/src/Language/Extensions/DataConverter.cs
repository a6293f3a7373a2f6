using System.Collections.Generic;
using System.Linq;

namespace Cymevio.Language.Extensions
{
    /// <summary>
    /// Conversions of query results for the numeric libraries of the scripts.
    /// </summary>
    public static class DataConverter
    {
        public static IEnumerable<double> Convert(IEnumerable<decimal> values)
        {
            return values.Select(v => (double)v);
        }
    }
}
