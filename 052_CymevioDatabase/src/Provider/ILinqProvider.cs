/*
 * Declares a provider that exposes a settable list of reference names.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Cymevio.Database.Provider
{
    public interface ILinqProvider
    {
        List<string> References { get; set; }
    }
}
