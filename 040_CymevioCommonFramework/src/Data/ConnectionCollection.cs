/*
 * An observable list of connection entries that XML serialization writes under a root element
 * named Connections.
 */
using System;
using System.Collections.ObjectModel;
using Cymevio.Database.Provider;

namespace Cymevio.Common.Framework.Data
{
	[Serializable]
	[System.Xml.Serialization.XmlRootAttribute(ElementName="Connections", IsNullable=false)]
	public class ConnectionCollection:ObservableCollection<ConnectionData>
	{
	}
}
