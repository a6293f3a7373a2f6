/*
 * Plug-in for SerializerHelper's Custom format, converting objects to bytes and back by type.
 */
using System;

namespace Cymevio.Database.Data.Serializer
{
    public interface ICustomSerializer
    {
        byte[] Serialize(Type type, object source);
        object Deserialize(Type type, byte[] data);
    }
}
