using System.Data.Common;

namespace Cymevio.Database.Provider{
    using Cymevio.Database.Base;
    using Cymevio.Database.Client;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Objects.Connection;
    using Cymevio.Database.Objects.SQLite;
    using Cymevio.Database.Provider.Data.Common;
    using System.Data.SQLite;
    using System.Data.Common;
}
