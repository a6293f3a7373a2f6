/*
 * Packs a diagram's XAML stream and its DbDiagram metadata into an in-memory zip archive as two
 * entries, Diagram.xaml and MetaInfo.xml, and unpacks them again. Serialize builds a new archive
 * from the current stream and metadata on each call, so edits made after construction are
 * included. Deserialize replaces the fields from a given archive.
 */
namespace Cymevio.Database.Logic {
	using System;
	using System.IO;
	using Cymevio.Common.Data;
	using Cymevio.Common.Framework.Compression;
	using Cymevio.Common.Framework.Services;
	using Cymevio.Database.Core.Data;

	[Serializable]
	public class DiagramData : ICustomSerialization, IFileInfo {

		private string _FilePath = string.Empty;
		private Stream diagramData = new MemoryStream();
		private MemoryZip memzip = new MemoryZip();
		private DbDiagram metaInfo = new DbDiagram();

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagramData"/> class.
		/// </summary>
		public DiagramData() {
			// The archive filled here holds an empty diagram and default metadata; Serialize
			// discards it and builds a new one.
			memzip.AddFile("", "Diagram.xaml", diagramData);
			memzip.AddFile("", "MetaInfo.xml", metaInfo.Serialize<DbDiagram>());
		}

		public DiagramData(Stream ms) {

			// The cast requires a MemoryStream; any other stream type throws InvalidCastException.
			Deserialize((MemoryStream)ms);
		}

		//allow property to be saved but not serialized
		[System.Xml.Serialization.XmlIgnore]
		public DbDiagram MetaInfo {
			get { return metaInfo; }
			set { metaInfo = value; }
		}

		//allow property to be saved but not serialized
		[System.Xml.Serialization.XmlIgnore]
		public Stream DiagramAsStream {
			get {
				// Every read rewinds the shared stream, which also moves the position for any
				// other holder of it.
				diagramData.Position=0;				
				return diagramData;
			}
			set {
				diagramData = value;
			}
		}

		#region Members

		#region ICustomSerialization Members

		/// <summary>
		/// Deserializes the specified stream.
		/// </summary>
		/// <param name="ms">The serialized stream.</param>
		public object Deserialize(MemoryStream ms) {
			ms.Position=0;
			memzip = new MemoryZip(ms);
			
			// When the entry is absent the previous metadata is kept.
			Stream s = memzip.ExractFile("", "MetaInfo.xml");
			if (s != null) {
				metaInfo = BaseObject.DeSerialize<DbDiagram>(s);
			}

			Stream d = memzip.ExractFile("", "Diagram.xaml");
			if (d != null) {
				// When the entry is absent the previous diagram stream stays in place.
				diagramData = d;
			} 

			return this;
		}

		/// <summary>
		/// Serializes this instance.
		/// </summary>
		public MemoryStream Serialize() {

			diagramData.Position = 0;

			memzip = new MemoryZip();
			memzip.AddFile("", "Diagram.xaml", diagramData);

			memzip.AddFile("", "MetaInfo.xml", metaInfo.Serialize<DbDiagram>());

			MemoryStream ms = (MemoryStream)memzip.GetAsStream();
			ms.Position = 0;
			return ms;
		}

		#endregion

		#region IFileInfo Members

		public string Name {
			get {
				// The name lives in the metadata, so Serialize writes it into MetaInfo.xml.
				return MetaInfo.Name;
			}
			set {
				MetaInfo.Name = value;
			}
		}

		public string FilePath {
			get {
				return _FilePath;
			}
			set {
				_FilePath = value;
			}
		}

		#endregion

		#region IFileInfo Members


		public Stream GetAsStream() {
			// Each call returns a newly built archive stream positioned at zero.
			return Serialize();
		}

		#endregion

		#endregion


	}
}
