namespace Cymevio.Database.Provider.EffiProz
{
    /// <summary>
    /// EffiProz embedded databases (.properties). The EffiProz engine is not part of this build.
    /// </summary>
    public class EffiProzProvider : UnavailableProvider
    {
        public EffiProzProvider()
        {
            ProviderType = ProviderType.EffiProz;
            IsFileBaseDatabase = true;
        }
    }
}
