/*
 * Declares SimpleDBProvider with only an empty public constructor, no fields or methods.
 */
using System.Windows.Forms;

using System.Data.Common;

using Cymevio.Base;

namespace Cymevio.Database.Provider.Amozon {
    public class SimpleDBProvider {

        public SimpleDBProvider() {
        }
    }
}
