namespace Cymevio.Framework.Data{
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider.Data.Common;
}
