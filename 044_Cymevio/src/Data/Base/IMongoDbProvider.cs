/*
 * Extends IDbClient with server and database handles typed as object.
 */
namespace Cymevio.Data.Base
{
    public interface IMongoDbProvider : IDbClient
    {
        object Server { get; }
        object Database { get; }
    }
}
