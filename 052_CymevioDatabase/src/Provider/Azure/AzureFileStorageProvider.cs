/*
 * Declares an internal AzureFileStorageProvider holding nothing but an empty public constructor.
 */
using System.Windows.Forms;

using System.Data.Common;

using Cymevio.Base;

namespace Cymevio.Database.Provider.Azure {
    class AzureFileStorageProvider {
        public AzureFileStorageProvider() {
        }
    }
}
