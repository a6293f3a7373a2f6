using System;
using System.Xml.Serialization;

namespace Cymevio.Common.Data
{
	/// <summary>
	/// Base class for database entities which
	/// ideally are serializable.
	/// </summary>
	[Serializable]
	public abstract class BaseDbObject : BaseObject
	{
		/// <summary>
		/// Gets the SQL definition for a database
		/// specific type.
		/// </summary>
		public abstract string GetDefinition();

		/// <summary>
		/// Gets the SQL alter table statement to add
		/// the given column.
		/// </summary>
		public abstract string GetAlterStatement();
	}
}
