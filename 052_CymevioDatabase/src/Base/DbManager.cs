namespace Cymevio.Database.Base
{
    using Cymevio.Database.Provider.Data.Common;
    using Cymevio.Database.Objects.Connection;

}
