/*
 * Describes a project folder by its name and type and holds a list of child project items, which
 * can nest further folders. New folders have the type None and an empty child list.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;

namespace Cymevio.Common.Framework.Data
{
	[Serializable]
	public class FolderData : BaseProjectItem
	{
		#region Enums

		public enum FolderTypes
		{
            Reserved,
			None
		}
		#endregion	

		#region Public Properties

		private FolderTypes folderType = FolderTypes.None;
		[System.ComponentModel.Browsable(false)]
		public FolderTypes FolderType
		{
			get { return folderType; }
			set { folderType = value; }
		}
		string folderName;
		[System.ComponentModel.ReadOnly(true)]
		public string FolderName
		{
			get { return folderName; }
			set { folderName = value; }
		}

		private List<BaseProjectItem> subitems = new List<BaseProjectItem>();

		/// <summary>
		/// XmlSerializer writes the children inside a "SubItems" element, one "BaseProjectItem"
		/// element each. The setter replaces the whole list object.
		/// </summary>
		[System.Xml.Serialization.XmlArray("SubItems"), System.Xml.Serialization.XmlArrayItem("BaseProjectItem")]
		[System.ComponentModel.Browsable(false)]
		public virtual List<BaseProjectItem> SubItems
		{
			get
			{
				return subitems;
			}
			set
			{
				subitems = value;
			}
		}
		#endregion

	}
}
