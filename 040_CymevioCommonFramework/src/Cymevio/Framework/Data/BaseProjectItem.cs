/*
 * A serializable base for project items stored through the database object layer: each new
 * instance gets a fresh random Identity and an ItemType of None, and can copy itself through a
 * serialization round trip.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
namespace Cymevio.Framework.Data
{
	[Serializable]
	public partial class BaseProjectItem : Cymevio.Database.Objects.DbObject
	{
		private Guid identity = Guid.Empty;
		private string name = string.Empty;
		private ProjectItemType itemType = ProjectItemType.None;
		public BaseProjectItem()
		{
			this.Identity = Guid.NewGuid();
		}
		[Browsable(false)]
		public Guid Identity
		{
			get
			{
				return this.identity;
			}
			set
			{
				this.identity = value;
			}
		}
		[Browsable(false), ReadOnly(true)]
		public new string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}
		[Browsable(false)]
		public ProjectItemType ItemType
		{
			get
			{
				return this.itemType;
			}
			set
			{
				this.itemType = value;
			}
		}
		/// <summary>
		/// Serializes the whole object graph to memory and reads it back, giving a copy that shares
		/// no references with this one; any failure, such as a non-serializable member, yields
		/// null.
		/// </summary>
		public object DeepClone()
		{
			try
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Serialize(memoryStream, this);
					memoryStream.Position = 0L;
					return binaryFormatter.Deserialize(memoryStream);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}
	}
}
