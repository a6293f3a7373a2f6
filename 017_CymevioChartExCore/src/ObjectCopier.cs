using System;
using System.IO;
using System.Runtime.Serialization;

namespace Cymevio.ChartEx.Core
{
public static class ObjectCopier
{
    /// <summary>
    /// Perform a deep Copy of the object.
    /// </summary>
    /// <typeparam name="T">The type of object being copied.</typeparam>
    /// <param name="source">The object instance to copy.</param>
    /// <returns>The copied object.</returns>
    public static T Clone<T>(T source)
    {
        // This check runs before the null test, so a null of a type that is not serializable still
        // throws.
        if (!typeof(T).IsSerializable)
        {
            throw new ArgumentException("The type must be serializable.", nameof(source));
        }

        // Don't serialize a null object, simply return the default for that object
        if (Object.ReferenceEquals(source, null))
        {
            return default(T);
        }

        // PreserveObjectReferences keeps shared references and cycles, so two fields pointing at
        // one object still point at one copy.
        DataContractSerializer serializer = new DataContractSerializer(typeof(T), new DataContractSerializerSettings { PreserveObjectReferences = true });
        Stream stream = new MemoryStream();
        using (stream)
        {
            serializer.WriteObject(stream, source);
            // Rewinds so ReadObject reads what was just written.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)serializer.ReadObject(stream);
        }
    }
}
}
