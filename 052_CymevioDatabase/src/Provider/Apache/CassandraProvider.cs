/*
 * Declares an internal CassandraProvider with only an empty constructor and no members.
 */
using System.Windows.Forms;

using System.Data.Common;

using Cymevio.Base;

namespace Cymevio.Database.Provider.Apache {
    class CassandraProvider {

        public CassandraProvider() {
        }

    }
    

}
