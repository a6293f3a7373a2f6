namespace Cymevio.Database.Provider.Data.Common{
    using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Objects;
}
