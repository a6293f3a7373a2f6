/*
 * Holds the description of a packaged native database backup and turns it into XML and back
 * through SerializationUtility. It records the backup kind, the zip entry that holds the engine's
 * own backup file, the engine type, the version and the data source. The restore code finds this
 * object at the package root under MetaInfoFile and then extracts the entry named by BackupFile.
 */
#region

using System;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Serialization;
using Cymevio.Database.Provider;

#endregion

namespace Cymevio.Database.Logic.Backup
{
    [Serializable]
    public class MetaInfo : BaseData
	{
        [XmlIgnore]
        public static string MetaInfoFile = "MetaInfo.xml";

        public enum DbBackupType
        {
            SQL,
            File,
            JSON,
            JQL,
        }

        /// <summary>
        /// XmlSerializer keeps these field defaults when an element is absent, so a file without
        /// BackupType reads back as SQL and one without DbEngine as MSSQL.
        /// </summary>
        private DbBackupType _backupType = DbBackupType.SQL;
        public DbBackupType BackupType
        {
            get { return _backupType; }
            set { _backupType = value; }
        }

        private string _backupFile = string.Empty;
        public string BackupFile 
        {
            get { return _backupFile; }
            set { _backupFile = value; }
        }

        private ProviderType _DbEngine = ProviderType.MSSQL;
        public ProviderType DbEngine
        {
            get { return _DbEngine; }
            set { _DbEngine = value; }
        }

        private string _DbVersion = string.Empty;
        public string DbVersion
        {
            get { return _DbVersion; }
            set { _DbVersion = value; }
        }

        private string _Datasource = string.Empty;
        public string Datasource
        {
            get { return _Datasource; }
            set { _Datasource = value; }
        }

        public static MetaInfo Deserialize(Stream stream)
        {
            return SerializationUtility.DeserializeXml<MetaInfo>(stream);
        }

        public Stream Serialize()
        {
            return SerializationUtility.SerializeXml<MetaInfo>(this);
        }

	}
}
