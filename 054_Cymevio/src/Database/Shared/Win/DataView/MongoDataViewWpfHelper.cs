using Cymevio.Database.Objects;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Builds the WPF tree of a MongoDB result: each document is read as JSON and shown the way the
    /// other providers' objects are.
    /// </summary>
    public static class MongoDataViewWpfHelper
    {
        public static TreeNode CreateTree(object obj)
        {
            var dataTree = (DataTree)obj;
            var documents = new DataTree();
            var settings = new JsonWriterSettings { OutputMode = JsonOutputMode.Strict };
            foreach (var item in dataTree.Items)
                documents.Items.Add(item is BsonValue value ? JToken.Parse(value.ToJson(settings)) : item);
            return ObjectDataTreeViewWpfHelper.CreateTree(documents);
        }
    }
}
