/*
 * Describes a script backup package and is read from and written to XML through
 * SerializationUtility. SchemaItems lists the database objects to drop and recreate, and DataItems
 * lists the data files to load. The restore code reads it from the entry
 * SchemaFolder/SchemaInfoFile, that is Schema/SchemaInfo.xml, and replays SchemaItems in list
 * order.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Common.Serialization;
using Cymevio.Database.Core.Data.Base;
using Cymevio.Database.Objects;

#endregion

namespace Cymevio.Database.Logic.Backup
{
    [Serializable]
	public class SchemaInfo : BaseData 
	{
        [XmlIgnore]
        public static string SchemaInfoFile = "SchemaInfo.xml";

        public static string SchemaFolder = "Schema";

        public static string DataFolder = "Data";

        #region properties

        private List<DbBackupFile> _BackupItems = new List<DbBackupFile>();

        /// <summary>
        /// Serialized under the array name SchemaItems although the field is _BackupItems; list
        /// order is the order in which the restore runs each drop and create command.
        /// </summary>
        [Browsable(false)]
        [XmlArray("SchemaItems")]
        public List<DbBackupFile> SchemaItems
        {
            get { return _BackupItems; }
            set { _BackupItems = value; }
        }

        #endregion

        private List<DataItem> _DataItems = new List<DataItem>();

        [Browsable(false)]
        [XmlArray("DataItems")]
        public List<DataItem> DataItems
        {
            get { return _DataItems; }
            set { _DataItems = value; }
        }

        public static SchemaInfo Deserialize(Stream stream)
        {
            return SerializationUtility.DeserializeXml<SchemaInfo>(stream);
        }
			
		public Stream Serialize()
		{
		    return SerializationUtility.SerializeXml<SchemaInfo>(this);
		}
	}

    public class BackupType
    {
        private DbObjectType _ObjectType = DbObjectType.Unknown;

        public DbObjectType DbObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }
    }
}
