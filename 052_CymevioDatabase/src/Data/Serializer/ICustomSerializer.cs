/*
 * Contract for converting an object of a given Type to bytes and back again.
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
