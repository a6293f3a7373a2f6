using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Cymevio.Common.Serialization
{
    /// <summary>
    /// XML (de)serialization of settings and project documents to streams and files. A string
    /// argument is a file path. Streams written here are rewound for reading.
    /// </summary>
    public static class SerializationUtility
    {
        public static MemoryStream SerializeXml<T>(T obj)
        {
            var ms = new MemoryStream();
            SerializeXml(obj, ms);
            return ms;
        }

        public static void SerializeXml<T>(T obj, Stream stream)
        {
            new XmlSerializer(typeof(T)).Serialize(stream, obj);
            if (stream.CanSeek)
                stream.Position = 0;
        }

        public static void SerializeXml<T>(T obj, string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(T)).Serialize(fs, obj);
            }
        }

        public static T DeserializeXml<T>(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static T DeserializeXml<T>(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        public static T DeserializeXml<T>(XmlReader reader)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>
        /// Reads an object of the given type from the XML file.
        /// </summary>
        public static object DeserializeFromString(Type type, string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return new XmlSerializer(type).Deserialize(fs);
            }
        }
    }
}
