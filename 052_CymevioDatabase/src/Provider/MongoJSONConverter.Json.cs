using MongoDB.Bson;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Provider
{
    public partial class MongoJSONConverter
    {
        /// <summary>
        /// Sets the properties of the JSON object on the document (replacing fields of the same
        /// name) and returns the document.
        /// </summary>
        private BsonDocument ParseJson(JObject obj, BsonDocument document)
        {
            var parsed = BsonDocument.Parse(obj.ToString(Newtonsoft.Json.Formatting.None));
            foreach (var element in parsed)
                document[element.Name] = element.Value;
            return document;
        }
    }
}
