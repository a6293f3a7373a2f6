using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonDataSetConverter = Newtonsoft.Json.Converters.DataSetConverter;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Converts between <see cref="DataSet"/> and JSON.
    /// </summary>
    public class DataSetConverter : JsonDataSetConverter
    {
        /// <summary>
        /// Determines whether this instance can convert the specified value.
        /// </summary>
        /// <param name="valueType">Type of the value.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can convert the specified value; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvert(Type valueType)
        {
            // Accepts only types the base converter accepts that are also DataSet or derived from
            // it.
            if (!base.CanConvert(valueType))
            {
                return false;
            }

            return typeof(DataSet).IsAssignableFrom(valueType);
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The <see cref="JsonReader"/> to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields a null DataSet.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var token = JObject.Load(reader);
            // The base reads each property as a table, so only array-valued properties are kept.
            // For example, {"Rows":[...],"total":5} keeps only Rows. ToList prevents removing
            // entries while enumerating them.
            foreach (var property in token.Properties().Where(p => p.Value.Type != JTokenType.Array).ToList())
            {
                property.Remove();
            }

            using (var jObjectReader = token.CreateReader())
            {
                // A fresh token reader starts at None. It is advanced onto the object's first
                // token before being handed to the base.
                while (jObjectReader.TokenType == JsonToken.None)
                    jObjectReader.Read();
                var result = base.ReadJson(jObjectReader, objectType, existingValue, serializer);

                return result;
            }
        }
    }
}
