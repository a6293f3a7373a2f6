namespace Cymevio.Framework.Data{
    using Cymevio.Database.Data.Client;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider.Data.Common;
}
