/*
 * Converts objects to byte arrays and back in the format chosen by a Serialization value: binary,
 * XML, JSON, BSON or a supplied ICustomSerializer. Serialize and Deserialize only dispatch to
 * internal per-format pairs, each working on its own MemoryStream, so the sole shared state is
 * CustomSerializer. Binary reads go through a nested SerializationBinder that accepts only the
 * requested type, listed framework value types, System.Collections.Generic generics and types from
 * the requested types' assemblies.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json.Bson;
using Cymevio.Database.Data.Mapping;

namespace Cymevio.Database.Data.Serializer
{
    public class SerializerHelper
    {
        /// <summary>
        /// Consulted only for Custom; if it is left null, a Custom call throws
        /// NullReferenceException.
        /// </summary>
        public ICustomSerializer CustomSerializer;

        /// <summary>
        /// Default yields null rather than an exception, so callers must treat null as nothing
        /// written.
        /// </summary>
        public byte[] Serialize(Type type, object source, Serialization ser)
        {
            switch (ser)
            {
                case Serialization.Binary:
                    return SerializeToBin(source);
                case Serialization.Xml:
                    return SerializeToXml(type, source);
                case Serialization.Json:
                    return SerializeToJson(source);
                case Serialization.Bson:
                    return SerializeToBson(source);
                case Serialization.Custom:
                    return CustomSerializer.Serialize(type, source);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Bytes must be read back with the same Serialization and a compatible type; Default
        /// returns null without reading source.
        /// </summary>
        public object Deserialize(Type type, byte[] source, Serialization ser)
        {
            switch (ser)
            {
                case Serialization.Binary:
                    return DeserializeFromBin(type, source);
                case Serialization.Xml:
                    return DeserializeFromXml(type, source);
                case Serialization.Json:
                    return DeserializeFromJson(type, source);
                case Serialization.Bson:
                    return DeserializeFromBson(type, source);
                case Serialization.Custom:
                    return CustomSerializer.Deserialize(type, source);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The binder is set before Deserialize so that every type named in the stream is resolved
        /// through RequestedTypeBinder; a type it rejects ends the read with
        /// SerializationException.
        /// </summary>
        internal object DeserializeFromBin(Type type, byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new RequestedTypeBinder(type);
                stream.Seek(0, SeekOrigin.Begin);
                return binaryFormatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Admission rules for binary reads; the requested set matters only through its assemblies,
        /// via InRequestedAssembly.
        /// </summary>
        private sealed class RequestedTypeBinder : SerializationBinder
        {
            private readonly Type _type;
            private readonly List<Type> _requested = new List<Type>();

            public RequestedTypeBinder(Type type)
            {
                _type = type;
                AddRequested(type);
            }

            // The requested type with its element and generic argument types, e.g. Foo for List<Foo>.
            private void AddRequested(Type t)
            {
                // Recursion reaches any depth: Dictionary<string, Foo[]> adds the dictionary,
                // string, Foo[] and Foo.
                _requested.Add(t);
                if (t.HasElementType)
                    AddRequested(t.GetElementType());
                foreach (var arg in t.IsGenericType ? t.GetGenericArguments() : Type.EmptyTypes)
                    AddRequested(arg);
            }

            private bool InRequestedAssembly(Type t)
            {
                // The core library is excluded even when a requested type lives there, so
                // requesting List<int> opens no extra assembly and core types pass only through
                // IsAllowed's explicit checks.
                return t.Assembly != typeof(object).Assembly && _requested.Exists(r => r.Assembly == t.Assembly);
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false an unknown name returns null, which gets the same
                // SerializationException as a disallowed type.
                var resolved = Type.GetType(typeName + ", " + assemblyName, false);
                if (resolved == null || !IsAllowed(resolved))
                    throw new SerializationException("Type not allowed: " + typeName);
                return resolved;
            }

            private bool IsAllowed(Type t)
            {
                // Arrays are judged by element type, so Foo[][] recurses twice down to Foo.
                if (t.IsArray)
                    return IsAllowed(t.GetElementType());
                // The exact requested type passes here before any generic check, even when it
                // belongs to the core library.
                if (t == _type || t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
                    || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(DateTimeOffset) || t == typeof(Guid))
                    return true;
                if (t.IsGenericType)
                {
                    var def = t.GetGenericTypeDefinition();
                    // Example: List<Guid> passes because List<> is a core collection and Guid is
                    // listed, while List<object> fails because object is a core type that is not
                    // listed here.
                    bool known = def == typeof(Nullable<>)
                        || (def.Assembly == typeof(List<>).Assembly && def.Namespace == "System.Collections.Generic")
                        || InRequestedAssembly(def);
                    if (!known)
                        return false;
                    foreach (var arg in t.GetGenericArguments())
                        if (!IsAllowed(arg))
                            return false;
                    return true;
                }
                // Remaining non-generic types pass only if they come from a requested assembly
                // outside the core library.
                return InRequestedAssembly(t);
            }
        }

        /// <summary>
        /// Writing uses no binder; BinaryFormatter throws SerializationException if any object in
        /// the graph is not marked serializable.
        /// </summary>
        internal byte[] SerializeToBin(object obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
                memoryStream.Flush();
                memoryStream.Position = 0;
                return memoryStream.ToArray();
            }
        }

        internal object DeserializeFromXml(Type type, byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                stream.Seek(0, SeekOrigin.Begin);
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(stream);
            }
        }

        internal byte[] SerializeToXml(Type type, object obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The XmlSerializer is built for the declared type, and the same type must be
                // given to DeserializeFromXml.
                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(memoryStream, obj);
                memoryStream.Flush();
                memoryStream.Position = 0;
                return memoryStream.ToArray();
            }
        }

        internal object DeserializeFromJson(Type type, byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                var serializer = new JsonSerializer();

                // StreamReader detects a byte order mark and otherwise reads UTF-8, matching what
                // SerializeToJson writes.
                using (StreamReader readert = new StreamReader(stream))
                using (var reader = new JsonTextReader(readert))
                {
                    return serializer.Deserialize(reader, type);
                }
            }
        }

        /// <summary>
        /// Uses default JsonSerializer settings and obj's runtime type; StreamWriter encodes UTF-8
        /// without a byte order mark.
        /// </summary>
        internal byte[] SerializeToJson(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var streamWriter = new StreamWriter(stream))
                using (var writer = new JsonTextWriter(streamWriter))
                {
                    var serializer = new JsonSerializer();

                    serializer.Serialize(writer, obj);
                    // Flush moves the JsonTextWriter and StreamWriter buffers into stream; without
                    // it ToArray could return too few bytes.
                    writer.Flush();
                    return stream.ToArray();
                }
            }
        }

        [Obsolete]
        internal object DeserializeFromBson(Type type, byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                var serializer = new JsonSerializer();

                using (var reader = new BsonReader(stream))
                {
                    return serializer.Deserialize(reader, type);
                }
            }
        }

        [Obsolete]
        internal byte[] SerializeToBson(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BsonWriter(stream))
                {
                    var serializer = new JsonSerializer();

                    serializer.Serialize(writer, obj);
                    // Flush writes the buffered BSON into stream before ToArray copies it.
                    writer.Flush();
                    return stream.ToArray();
                }
            }
        }
    }
}
