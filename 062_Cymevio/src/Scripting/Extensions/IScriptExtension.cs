using Cymevio.Database.Provider;

// ReSharper disable once CheckNamespace

namespace Cymevio.Scripting.Extensions
{
    public interface IScriptExtension
    {
        /// <summary>
        /// Set-only: the provider can be assigned through this interface but not read back.
        /// </summary>
        DatabaseProvider DbProvider { set; }
    }
}
