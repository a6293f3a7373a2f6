/*
 * Factory class with one method that takes a ProviderType and returns a BasePropertyContainer.
 */
using Cymevio.Database.Provider;


namespace Cymevio.Database.Data.Property
{
    public class PropertyContainerFactory
    {
        public BasePropertyContainer CreatePropertyContainer(ProviderType dialectType)
        {
            return null;
        }
    }
}
