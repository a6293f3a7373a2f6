/*
 * Saves and loads objects for scripts as XML, binary or JSON, through files or strings. The file
 * writers return false unless obj is non-null and the target's parent directory exists.
 * LoadFromXml returns null for an empty path or a missing file. The static SaveToXml and
 * LoadFromXml pair up, but their format flags run opposite: xml true writes XML, while binary
 * false reads it.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Serialization", "Serialization Extension")]
    public class SerializationExtension : BaseExtension
    {
        public object Load(string uri)
        {
           // Returns the loaded XDocument typed as object. The uri can be anything XDocument.Load
           // accepts, such as a file path.
           return XDocument.Load(uri);
        }

        public static bool SaveToXml(object obj, string filePath, bool xml)
        {
            var directory = new FileInfo(filePath).Directory;
            if(obj != null && directory != null && directory.Exists )
            {
                // FileMode.Create overwrites any existing file at the path.
                using (var stream = new FileStream(filePath, FileMode.Create))
                {
                    if (xml)
                    {
                        var serializer = new XmlSerializer(obj.GetType());
                        serializer.Serialize(stream, obj);
                    }
                    else
                    {
                        var formater = new BinaryFormatter();
                        formater.Serialize(stream, obj);
                    }
                }

                return true;
            }
            return false;
        }


        public string SaveToXml(object value)
        {
            if (value == null)
                return string.Empty;
            var ser = new XmlSerializer(value.GetType());
            using (var stringWriter = new StringWriter())
            {
                var settings = new XmlWriterSettings() { Indent = true };
                using (var writer = XmlWriter.Create(stringWriter, settings))
                {
                    ser.Serialize(writer, value);
                    return stringWriter.ToString();
                }
            }
        }

        public static object LoadFromXml(string typeName, string filePath, bool binary)
        {
            // The type is resolved before the file check, with throwOnError and ignoreCase both
            // true, so an unknown type name throws even when the file is missing.
            var type = Type.GetType(typeName, true, true);
            if (filePath != "" && File.Exists(filePath))
            {
                using (var stream = new FileStream(filePath, FileMode.Open))
                {
                    if (!binary)
                    {
                        var serializer = new XmlSerializer(type);
                        return serializer.Deserialize(stream);
                    }

                    var formater = new BinaryFormatter();
                    return formater.Deserialize(stream);
                   
                }
            }
                return null;
        }


        public bool SaveToJson(object obj, string filePath)
        {
            
            var directory = new FileInfo(filePath).Directory;
            if (obj != null && directory != null && directory.Exists)
            {
                var serializer = new JsonSerializer();
                // Dates are written as JavaScript constructors of the form new Date(milliseconds),
                // which strict JSON parsers reject. Null members are kept.
                serializer.Converters.Add(new JavaScriptDateTimeConverter());
                serializer.NullValueHandling = NullValueHandling.Include;

                using (var sw = new StreamWriter(filePath))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, obj);
                }

                return true;
            }
            return false;
        }

        public object LoadFromJson(string json)
        {
            // Only the empty string maps to null. Without a target type, Json.NET returns a
            // JObject, a JArray or a primitive value.
            return json != "" ? JsonConvert.DeserializeObject(json):null;
        }
    }
}
