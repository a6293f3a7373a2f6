using System;

namespace Cymevio.Common.Framework.Data
{
	/// <summary>
	/// Small class used to inform various systems about various bson-limitations. 
	/// </summary>
	public static class BsonInfo
	{
		static BsonInfo()
		{
			Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// 4 * 1024 * 1024 = 4194304 bytes.
			MaxDocumentSize = 4 * 1024 * 1024;
		}
		/// <summary>
		/// Gets the Epoch-time; when 0 ms has passed since.
		/// </summary>
		/// <value>The epoch-date.</value>
		public static DateTime Epoch { get; private set; }
		/// <summary>
		/// Gets the maximum size of a document in Bson objects.
		/// </summary>
		public static int MaxDocumentSize { get; private set; }
	}
}
