/*
 * Wraps the framework JavaScriptSerializer behind ISerializerAdapter, so GenericProxies can turn
 * posted data into JSON and response text into typed results.
 */
using System.Web.Script.Serialization;

namespace Cymevio.Database.Engine
{
    public class JavaScriptSerializerAdapter : ISerializerAdapter
    {
        /// <summary>
        /// Created once per adapter and reused by every call.
        /// </summary>
        private readonly JavaScriptSerializer serializer;

        public JavaScriptSerializerAdapter()
        {
            serializer = new JavaScriptSerializer();
        }

        public string Serialize(object obj)
        {
            return serializer.Serialize(obj);
        }

        public T Deserialize<T>(string input)
        {
            return serializer.Deserialize<T>(input);
        }
    }
}
