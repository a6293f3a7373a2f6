using System;
using System.Collections.Generic;
using Cymevio.Database.Core.Data.Base;
using System.Xml.Serialization;
using Cymevio.Database.Provider;
using System.IO;
using Cymevio.Common.Serialization;
using Cymevio.Database.Objects;
using System.ComponentModel;
using Cymevio.Common.Framework.Base;

namespace Cymevio.Database.Logic.Backup
{


    /// <summary>
    /// XML descriptor stored as Schema/SchemaInfo.xml, listing the schema items and data files in
    /// the archive.
    /// </summary>
    [Serializable]
    public class SchemaInfo : Cymevio.Database.Core.Data.Base.BaseData
    {


        /// <summary>
        /// XmlIgnore has no effect on a static field, because XmlSerializer writes only instance
        /// members.
        /// </summary>
        [XmlIgnore]
        public static string SchemaInfoFile = "SchemaInfo.xml";

        public static string SchemaFolder = "Schema";
        public static string DataFolder = "Data";

        /// <summary>
        /// These default values are written as is, since the backup service does not set them.
        /// </summary>
        public string DataFormat { get; set; } = "SQL";
        public string Collation { get; set; } = "";
        public string CultureInfo { get; set; } = "";

        private List<DbBackupFile> _BackupItems = new List<DbBackupFile>();

        [XmlArray("SchemaItems")]
        [Browsable(false)]
        public List<DbBackupFile> SchemaItems
        {
            get { return _BackupItems; }
            set { _BackupItems = value; }
        }
        private List<DataItem> _DataItems = new List<DataItem>();

        [XmlArray("DataItems")]
        [Browsable(false)]
        public List<DataItem> DataItems
        {
            get { return _DataItems; }
            set { _DataItems = value; }
        }
        #region Static Methods

        /// <summary>
        /// Method to convert this object to an XML stream
        /// </summary>
        /// <returns>XML stream</returns>
        public Stream Serialize()
        {
            return SerializationUtility.SerializeXml<SchemaInfo>(this);

        }
        /// <summary>
        /// Method to reconstruct an Object from an XML stream
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static SchemaInfo Deserialize(Stream stream)
        {
            return SerializationUtility.DeserializeXml<SchemaInfo>(stream);

        }
        #endregion



    }
    /// <summary>
    /// Archive-root descriptor (MetaInfo.xml) recording the engine, version, data source and backup
    /// format.
    /// </summary>
    [Serializable]
    public class MetaInfo : Cymevio.Common.Framework.Base.BaseData
    {
        public enum DbBackupType
        {
            /// <summary>
            /// The numeric values may be stored, so existing members must keep their values.
            /// </summary>
            SQL = 0,
            File = 1,
            JQL = 2,
            JSON = 3
        }
        [XmlIgnore]
        public static string MetaInfoFile = "MetaInfo.xml";
        DbBackupType _backupType;
        string _backupFile = string.Empty;
        ProviderType _DbEngine;
        string _Datasource = string.Empty;
        string _DbVersion = string.Empty;

        /// <summary>
        /// Indicates what type of backup was taken: SQL / Zipped files
        /// </summary>
        public DbBackupType BackupType
        {
            get { return _backupType; }
            set { _backupType = value; }
        }
        /// <summary>
        /// if File backup then this is the data and meta data folder
        /// </summary>
        public string BackupFile
        {
            get { return _backupFile; }
            set { _backupFile = value; }
        }

        #region Required for checks
        /// <summary>
        /// Database engine for this server
        /// </summary>
        public ProviderType DbEngine
        {
            get { return _DbEngine; }
            set { _DbEngine = value; }
        }
        public string DbVersion
        {
            get { return _DbVersion; }
            set { _DbVersion = value; }
        }
        /// <summary>
        /// server name or file name
        /// </summary>
        public string Datasource
        {
            get { return _Datasource; }
            set { _Datasource = value; }
        }
        #endregion


        #region Static Methods

        /// <summary>
        /// Method to convert this object to an XML stream
        /// </summary>
        /// <returns>XML stream</returns>
        public Stream Serialize()
        {
            return SerializationUtility.SerializeXml<MetaInfo>(this);


        }
        /// <summary>
        /// Method to reconstruct an Object from an XML stream
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static MetaInfo Deserialize(Stream stream)
        {
            return SerializationUtility.DeserializeXml<MetaInfo>(stream);


        }
        #endregion
    }
    [Serializable]
    public class DataItem
    {
        public string ObjectType { get; set; } = "";
        string _FileName = string.Empty;
        string _name = string.Empty;

        /// <summary>
        /// A parameterless constructor is required for XML deserialization.
        /// </summary>
        public DataItem()
        {

        }
        
        public DataItem(string name,string filename,string folder)
        {
            this.Name = name;
            // Joins folder and file with "/" as a path inside the zip, for example
            // "Data/dbo.Users.sql".
            this.FilePath = folder + "/" + filename;
        }

        //assigned priority
        int _Priority = 1;
        //ranking corresponds to order
        int _Ranking = 1;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string FilePath
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        /// <summary>
        /// This indicates the ranking assigned by the user when importing or exporting this .0 is the highest priority. 1 is second etc..
        /// </summary>
        public int Priority
        {
            get
            {
                return _Priority;
            }
            set { _Priority = value; }
        }
        /// <summary>
        /// this indicates what order this creation script has.
        /// </summary>
        public int Ranking
        {
            get
            {
                return _Ranking;
            }
            set { _Ranking = value; }
        }
    }
    public class BackupType
    {
        DbObjectType _ObjectType = DbObjectType.Undefined;
        public DbObjectType DbObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }
    }
}
