/*
 * Provider subclass whose constructor only sets ProviderType to SqlCeServer40 after the base
 * constructor.
 */
using System.Data.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Query;

namespace Cymevio.Database.Provider.Apache
{
    public class ApacheTriftProvider : ObjectDataProvider
    {
        public ApacheTriftProvider() : base()
        {
            this.ProviderType = ProviderType.SqlCeServer40;
        }
    }
}
