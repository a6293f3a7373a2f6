using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Data.Property
{
    public class PropertyContainerFactory
    {
        /// <summary>
        /// The switch has only a default branch, which returns null, so callers must handle a null
        /// container.
        /// </summary>
        public BasePropertyContainer CreatePropertyContainer(ProviderType dialectType)
        {
            switch (dialectType)
            {
                default:
                    return null;
            }
        }   
    }
}
