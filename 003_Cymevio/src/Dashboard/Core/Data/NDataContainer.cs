/*
 * Describes a dashboard's data sources as a serializable tree. The container lists connections,
 * and the Items of each container node can hold data sets, connections or tables. Because
 * ConnectionInfo and the others derive from BaseContainer, these nodes can nest to any depth.
 */
using System.Collections.Generic;
using Cymevio.Common.Object;
using Cymevio.Database.Data;
using System.Xml.Serialization;
using Cymevio.Common.Utility;

namespace Cymevio.Dashboard.Core.Data
{
	public class NDataContainer:PersistentObject
	{
		private List<ConnectionInfo> _dataTableList = new List<ConnectionInfo>();
		public List<ConnectionInfo> Connections
		{
			get { return _dataTableList; }
			set { _dataTableList = value; }
		}
	}

	public class ConnectionInfo : BaseContainer
	{
		private string _ConnectionName = string.Empty;
		public string ConnectionName
		{
			get { return _ConnectionName; }
			set { _ConnectionName = value; }
		}
	}

	public class DataSetInfo : BaseContainer
	{
	}

	public class DataTableInfo : BaseContainer
	{
		private string _dataSetName = string.Empty;
		public string DataSetName
		{
			get { return _dataSetName; }
			set { _dataSetName = value; }
		}
	}

	public class DataColumnInfo : PersistentObject
	{
	}

	public class BaseContainer : PersistentObject
	{
		private List<PersistentObject> _Items = new List<PersistentObject>();

		/// <summary>
		/// Only these three types are declared as element types for Items. Other PersistentObject
		/// subclasses, including the other container classes here, are not among them.
		/// </summary>
		[XmlElement(typeof(DataSetInfo))]
		[XmlElement(typeof(ConnectionInfo))]
		[XmlElement(typeof(DataTableInfo))]
		public List<PersistentObject> Items
		{
			get { return _Items; }
			set { _Items = value; }
		}
	}

	public class DataVariableInfo : BaseContainer
	{
	}

	public class DataFunctionInfo : BaseContainer
	{
		private string _Expression = string.Empty;
	}

	public class DataTriggerInfo : BaseContainer
	{
	}

	public class DataConverterInfo : BaseContainer
	{
	}
}
