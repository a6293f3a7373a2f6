/*
 * Maps a provider type to a property container; the switch has only a default branch, so every
 * input returns null.
 */
using Cymevio.Database.Data.Property.MySQL;
using Cymevio.Database.Provider;
using Fb = Cymevio.Database.Data.Property.MySQL;

namespace Cymevio.Database.Data.Property
{
    public class PropertyContainerFactory
    {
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
