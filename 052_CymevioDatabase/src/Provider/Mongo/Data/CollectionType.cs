/*
 * MongoDB collection kinds, with General as the zero default.
 */
namespace Cymevio.Database.Provider.Mongo.Data{
    public enum CollectionType
    {
        General = 0,
        GridFS = 1,
        Index = 2,
    }
}
