using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Cymevio.Common.Data
{
	/// <summary>
	/// Represents a base object with support for XML serialization
	/// and deep cloning.
	/// </summary>
	[Serializable]
	public abstract class BaseObject
	{
		/// <summary>
		/// Deserializes an object from XML
		/// serialization.
		/// </summary>
		/// <param name="stream">Stream that contains
		/// the serialized object.</param>
		/// <returns>An object instance if found.</returns>
		public static T DeSerialize<T>(Stream stream)
		{
			// Rewinds first, so a stream just written by Serialize can be read back without the
			// caller resetting it; the stream must therefore be seekable.
			stream.Position = 0;
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			return (T)serializer.Deserialize(stream);
		}

		/// <summary>
		/// Serializes an object working
		/// with XML serialization.
		/// </summary>
		/// <returns>The serialized object stream
		/// that was produced.</returns>
		public virtual MemoryStream Serialize<T>()
		{
			MemoryStream stream = new MemoryStream();
			stream.Position = 0;
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.Serialize(stream, this);
			// Rewinds after writing so the caller can read the XML from the start.
			stream.Position = 0;
			return stream;
		}

		/// <summary>
		/// Serializes an object as string
		/// </summary>
		/// <returns>string</returns>
		public virtual string SerializeAsStr<T>()
		{
			StringWriter stringWriter = new StringWriter();
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			// T picks the serializer's type, so T must be this object's type or a base of it.
			serializer.Serialize(stringWriter, this);
			return stringWriter.ToString();
		}

		/// <summary>
		/// Deep clones an object by
		/// serializing it, then de-serializing
		/// it. The new object is constructed but
		/// not copied by value.
		/// </summary>
		/// <returns>The clone, or null if the object could not be cloned.</returns>
		public virtual object DeepClone()
		{
			try
			{
				using (var stream = new MemoryStream())
				{
					// BinaryFormatter needs every type in the object graph to be marked
					// Serializable, not just this base class.
					var formatter = new BinaryFormatter();
					formatter.Serialize(stream, this);
					stream.Position = 0;
					return formatter.Deserialize(stream);
				}
			}
			catch (Exception)
			{
				// Any failure in serializing or deserializing yields null instead of an exception,
				// so callers must check the result.
				return null;
			}
		}
	}
}
