/*
 * Serializable holder that keeps one query record's values as a single untyped object.
 */
using System;

namespace Cymevio.Database.Provider
{
	[Serializable]
	public class DataRecord
	{
		public object Values { get; set; }

		public DataRecord()
		{

		}
	}
}
