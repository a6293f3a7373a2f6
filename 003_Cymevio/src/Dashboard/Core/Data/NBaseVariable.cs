/*
 * Dashboard variable whose text Definition is persisted and whose Value exists only at runtime.
 */
using Cymevio.Common.Object;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	public class NBaseVariable : PersistentObject
	{
		private string _Definition = string.Empty;
		public string Definition
		{
			get { return _Definition; }
			set { _Definition = value; }
		}

		private object _Value = null;
		/// <summary>
		/// XmlSerializer skips Value, so a saved and reloaded variable keeps its Definition but its
		/// Value is null.
		/// </summary>
		[XmlIgnore]
		public object Value
		{
			get { return this._Value; }
			set { this._Value = value; }
		}
	}
}
