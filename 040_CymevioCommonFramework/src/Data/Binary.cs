using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cymevio.Common.Framework.Data
{
	/// <summary>
	/// This class is a wrapper for C#'s semi-awkward byte[]-type, to recognize it as a BSon-type. 
	/// Unrecognized variables that are serialized to BSon are all treated as byte[]s,
	/// so this type is primarily intended to mark json-deserialized values that should then be treated as byte[]s for BSon serialization.
	/// </summary>
	[Serializable]
	public sealed class Binary : IEquatable<Binary>, ICloneable, IEnumerable<byte>, IXmlSerializable
	{
		/// <summary>
		/// Default constructor to instantiate an empty binary-object.
		/// </summary>
		public Binary() { }
		/// <summary>
		/// Constructor to instantiate a binary-object with some bytes inside, with the general subtype.
		/// </summary>
		/// <param name="bytes">Bytes to use.</param>
		public Binary(byte[] bytes)
		{
			Bytes = bytes;
			Subtype = BinarySubtype.General;
		}
		/// <summary>
		/// Constructor to instantiate a binary-object with some bytes inside, with the specified subtype.
		/// </summary>
		/// <param name="bytes">Bytes to use.</param>
		/// <param name="subtype">Subtype to use.</param>
		public Binary(byte[] bytes, BinarySubtype subtype)
		{
			Bytes = bytes;
			Subtype = subtype;
		}

		/// <summary>
		/// Gets or sets the collection of bytes in this instance.
		/// </summary>
		/// <value>The bytes.</value>
		public byte[] Bytes { get; set; }
		/// <summary>
		/// Gets or sets the BSON-subtype of the bytes.
		/// </summary>
		/// <value>The BSON-subtype.</value>
		public BinarySubtype Subtype { get; set; }
		/// <summary>
		/// Creates a shallow copy of the current instance.
		/// </summary>
		/// <returns>
		/// A copy of current instance.
		/// </returns>
		public object Clone()
		{
			// Shallow: the clone shares the same byte array, so changing a byte in one shows in
			// the other.
			return new Binary(Bytes) { Subtype = Subtype };
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		/// <summary>
		/// Gets the enumerator for the current binary-sequence of bytes
		/// </summary>
		/// <returns>An enumerator for the current sequence / collection of bytes</returns>
		public IEnumerator<byte> GetEnumerator()
		{
			// A null Bytes enumerates as an empty sequence instead of throwing.
			if (Bytes == null)
				yield break;
			foreach (var b in Bytes)
				yield return b;
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="Binary"/> to <see cref="System.Byte[]"/>.
		/// </summary>
		/// <param name="binary">The binary to convert.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator byte[](Binary binary)
		{
			// The conversion throws on null in either direction rather than passing null through.
			if (binary == null)
				throw new ArgumentNullException("binary");

			return binary.Bytes;
		}
		/// <summary>
		/// Performs an implicit conversion from <see cref="System.Byte[]"/> to <see cref="Binary"/>.
		/// </summary>
		/// <param name="bytes">The bytes of this instance.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator Binary(byte[] bytes)
		{
			if (bytes == null)
				throw new ArgumentNullException("bytes");

			return new Binary(bytes);
		}


		/// <summary>
		/// Compares two binary objects, and indicates whether they are equal.
		/// </summary>
		/// <param name="left">First binary object.</param>
		/// <param name="right">Second binary object.</param>
		/// <returns>true if the binary objects are equal; false otherwise.</returns>
		public static bool operator ==(Binary left, Binary right)
		{
			// Equals(object, object) handles null operands before reaching the instance Equals, so
			// comparing with null does not throw.
			return Equals(left, right);
		}
		/// <summary>
		/// Compares two binary objects, and indicates whether they differ.
		/// </summary>
		/// <param name="left">First binary object.</param>
		/// <param name="right">Second binary object.</param>
		/// <returns>true if the binary objects differ; false otherwise.</returns>
		public static bool operator !=(Binary left, Binary right)
		{
			return !Equals(left, right);
		}


		/// <summary>
		/// Indicates whether the current Binary is equal to another Binary.
		/// </summary>
		/// <param name="other">A Binary object to compare to this instance.</param>
		/// <returns>true if this instance is equal to the other parameter; false otherwise.</returns>
		public bool Equals(Binary other)
		{
			// This "==" runs the operator, which goes through Equals(object, object), so it does
			// not recurse back into this method.
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			if (!Equals(other.Subtype, Subtype))
				return false;

			// Contents are compared byte by byte; if exactly one side is null they differ, and if
			// both are null they are equal.
			if (Bytes != null && other.Bytes != null)
				return Bytes.SequenceEqual(other.Bytes);
			return Equals(Bytes, other.Bytes);
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj">The object to compare to this instance.</param>
		/// <returns>
		/// true if the <paramref name="obj"/> parameter is a Binary object 
		/// and its value is equal to that of this instance;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// The exact type check keeps a derived type from ever counting as equal.
			return obj.GetType() == typeof(Binary) && Equals((Binary)obj);
		}

		/// <summary>
		/// Returns the hash code for the current instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer, which hash code for the current instance.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// This hashes the array contents, so two Binary values that are equal by content
				// get the same hash code.
				int hash = 0;
				if (Bytes != null)
					foreach (var b in Bytes)
						hash = hash * 31 + b;
				return (hash * 397) ^ Subtype.GetHashCode();
			}
		}
		/// <summary>
		/// Returns a string that represents the current instance.
		/// </summary>
		/// <returns>
		/// A string that represents the current instance.
		/// </returns>
		public override string ToString()
		{
			// A null Bytes prints as an empty base64 string, and the subtype is written as its
			// numeric byte value.
			return string.Format("{{ \"$binary\": \"{0}\", \"$type\" : {1} }}", Convert.ToBase64String(Bytes ?? new byte[] { }), (byte)Subtype);
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Generates an object from its XML representation.
		/// </summary>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// The subtype attribute has to be read before the element is consumed, because
			// ReadElementContentAsString moves past the element.
			reader.MoveToAttribute("subtype");
			Subtype = (BinarySubtype)Enum.Parse(typeof(BinarySubtype), reader.Value);
			reader.MoveToElement();
			// An empty element means the value has no content, so Bytes is left as it is.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}

			var base64 = reader.ReadElementContentAsString();
			if (base64 != null)
				Bytes = Convert.FromBase64String(base64);
		}

		/// <summary>
		/// Converts an object into its XML representation.
		/// </summary>
		/// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("subtype", Subtype.ToString());
			// Null Bytes produce an element with only the attribute, which ReadXml reads back as
			// empty.
			if (Bytes != null)
				writer.WriteBase64(Bytes, 0, Bytes.Length);
		}

		/// <summary>
		/// The subtype enum that indicates what type of bytes are contained within this BSON-binary object.
		/// </summary>
		public enum BinarySubtype : byte
		{
			/// <summary>
			/// Any unknown subtype.
			/// </summary>
			Unknown = 0x00,
			/// <summary>
			/// General, default subtype.
			/// </summary>
			General = 0x02,
			/// <summary>
			/// Md5 hash subtype.
			/// </summary>
			Md5 = 0x05,
			/// <summary>
			/// User defined subtype. May be general data as well.
			/// </summary>
			UserDefined = 0x80
		}
	}
}
