/*
 * Root document of a dashboard that holds display settings, data connections, variables and the
 * component list, and reads and writes the whole tree as XML through SerializationUtility. Both
 * Save overloads call Update before serializing, and both Load overloads call it after
 * deserializing. Update gives every component with an empty Id a new Guid, so Id lookups work on
 * saved and loaded dashboards. Members marked XmlIgnore live only in memory, and each component
 * subtype kept in Items must be declared on that property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cymevio.Common;
using Cymevio.Common.Serialization;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using Cymevio.Dashboard.Core.Parameters;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class NDashboard : CoreComponent
	{
		public NDashboard()
		{
		}

		// old logo path
		private string logoPath = string.Empty;

		// description
		private string description = string.Empty;

		// name of the file
		private string filePath = string.Empty;

		private MemoryStream _Preview = null;

		private string _BackImagePath = string.Empty;

		/// <summary>
		/// The defaults are timer off, toolbar shown and an interval of 5000. These and the other
		/// Browsable(false) members stay out of the property grid.
		/// </summary>
		[Browsable(false)]
		public bool TimerEnabled
		{
			get;
			set;
		} = false;

		[Browsable(false)]
		public bool ShowToolbar
		{
			get;
			set;
		} = true;

		[Browsable(false)]
		public int TimerInterval
		{
			get;
			set;
		} = 5000;

		/// <summary>
		/// Because this is marked XmlIgnore, the preview stream is never written by Save or
		/// restored by Load.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public MemoryStream PreviewImage
		{
			get { return _Preview;  }
			set { _Preview = value; }
		}

		[Browsable(false)]
		public string LogoPath
		{
			get { return this.logoPath; }
			set { this.logoPath = value; }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>
		/// This is not serialized. Load(string) sets it to the path it read, while Save(string)
		/// leaves it unchanged.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public string FilePath
		{
			get { return this.filePath; }
			set { this.filePath = value; }
		}

		[Category("Appereance")]
		[Browsable(true)]
		public string BackImagePath
		{
			get { return this._BackImagePath; }
			set
			{
				// Raises a notification only on a real change, so assigning the same path twice
				// raises one event.
				if (value != this._BackImagePath)
				{
					this._BackImagePath = value;
					OnPropertyChanged("BackImagePath");
				}
			}
		}

		private NDataContainer _SourceContainer = new NDataContainer();
		[Browsable(false)]
		public NDataContainer DataContainer
		{
			get { return _SourceContainer; }
			set { _SourceContainer = value; }
		}


		/// <summary>
		/// XmlSerializer can write and read only the element types listed here, so a new component
		/// subclass must be added to this list before it can be stored in Items.
		/// </summary>
		[XmlElement(Type = typeof(PivotTableDComponent))]
		[XmlElement(Type = typeof(DataSetDComponent))]
		[XmlElement(Type = typeof(PowerViewDComponent))]
		[XmlElement(Type = typeof(TextDComponent))]
		[XmlElement(Type = typeof(ParameterDComponent))]
		[XmlElement(Type = typeof(DataSearchComponent))]
		[XmlElement(Type = typeof(WebDComponent))]
		[XmlElement(Type = typeof(WebPageDComponent))]
		[XmlElement(Type = typeof(ChartDComponent))]
		[XmlElement(Type = typeof(ReportDComponent))]
		[XmlElement(Type = typeof(ImageDComponent))]
		[XmlElement(Type = typeof(BaseDComponent))]
		[XmlElement(Type = typeof(DataFormComponent))]
		[XmlElement(Type = typeof(HtmlTextDComponent))]
		[XmlElement(Type = typeof(UrlDComponent))]
		[XmlElement(Type = typeof(UriDComponent))]
		[XmlElement(Type = typeof(RComponent))]
		[XmlElement(Type = typeof(ScriptDComponent))]
		[XmlElement(Type = typeof(TextBoxComponent))]
		[XmlElement(Type = typeof(TextBoxDComponent))]
		[XmlElement(Type = typeof(MediaComponent))]
		[Browsable(false)]
		public ComponentCollection Items
		{
			get { return this._items; }
			set { this._items = value; }
		}

		// collection of variables.
		private List<NBaseVariable> _Variables = new List<NBaseVariable>();

		/// <summary>
		/// NStringVariable is the only element type declared for this list.
		/// </summary>
		[Browsable(false)]
		[XmlElement(Type = typeof(NStringVariable))]
		public List<NBaseVariable> Variables
		{
			get { return this._Variables; }
			set { this._Variables = value; }
		}

		// collection of components.
		private ComponentCollection _items = new ComponentCollection();

		// Saves a file.
		public void Save(string filePath)
		{
			// Update the items.
			NDashboard.Update(this);

			// Save to disk.
			SerializationUtility.SerializeXml<NDashboard>(this, filePath);
		}

		// Saves to a stream.
		public System.IO.Stream Save()
		{
			// Update the items.
			NDashboard.Update(this);

			// Serialize to a stream.
			return SerializationUtility.SerializeXml<NDashboard>(this);
		}


		// Loads a NDashboard instance from a file.
		public static NDashboard Load(string filePath)
		{
			NDashboard doc = SerializationUtility.DeserializeXml<NDashboard>(filePath);
			doc.FilePath = filePath;
			NDashboard.Update(doc);
			return doc;
		}

		// Loads a NDashboard instance from a stream.
		public static NDashboard Load(System.IO.Stream filePath)
		{
			// FilePath is ignored by the serializer, so a dashboard loaded from a stream keeps the
			// empty default path.
			NDashboard doc = SerializationUtility.DeserializeXml<NDashboard>(filePath);
			NDashboard.Update(doc);
			return doc;
		}

		// Updates the item after load.
		private static void Update(NDashboard dboard)
		{
			// Gives each item whose Id is Guid.Empty a new Guid. Items that already have an Id
			// keep it, including Ids repeated in a file.
			foreach (BaseDComponent dcomponent in dboard.Items)
			{
				if (dcomponent.Id == Guid.Empty)
				{
					dcomponent.Id = Guid.NewGuid();
				}
			}
		}

		/// <summary>
		/// For example, Title "Sales" gives "\SALES", and an empty Title with Name "C:\x\kpi.xml"
		/// gives "\KPI". A null Title is not equal to string.Empty, so it yields a lone backslash.
		/// </summary>
		public string GetTitle(string projectName)
		{
			string shortName = System.IO.Path.GetFileNameWithoutExtension(this.Name);
			string shortProjName = System.IO.Path.GetFileNameWithoutExtension(projectName);

			string result = (this.Title != string.Empty ? @"\" + this.Title : @"\" + shortName).ToUpperInvariant();

			return result;

		}
	}
}
