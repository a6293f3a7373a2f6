using Cymevio.Database.Provider;

namespace Cymevio.Database.Main.Controls.Maintenance
{
    /// <summary>
    /// Finds the provider the maintenance controls work on: the one that connected last.
    /// </summary>
    public static class ProviderLocator
    {
        public static DatabaseProvider GetProvider()
        {
            return ProviderFactory.GetDefaultProvider();
        }
    }
}
