namespace Cymevio.Database.Provider{
    using Cymevio.Database.Data;
    using Cymevio.Database.Objects.Connection;
    using Cymevio.Database.Provider.Data.Common;
}
