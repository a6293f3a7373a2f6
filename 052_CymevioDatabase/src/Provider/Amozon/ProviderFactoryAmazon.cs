namespace Cymevio.Database.Provider.Amozon
{
    using Amazon;
    using Amazon.SimpleDB;
    using Cymevio.Database.Objects.Connection;
    using Cymevio.Database.Provider.Data.Common;
}
