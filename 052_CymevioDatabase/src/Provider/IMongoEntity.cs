/*
 * Contract for entities stored as BSON documents, converting to and from BsonDocument.
 */
namespace Cymevio.Database.Provider{
    using MongoDB.Bson;

    public interface IMongoEntity
    {
        string _id { get; set; }
        int GetOid();
        BsonDocument GetAsDocument();
        void UpdateFromDocument(BsonDocument document);
    }
}
