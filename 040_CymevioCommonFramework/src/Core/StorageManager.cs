using System;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Serialization;

namespace Cymevio.Common.Framework.Core
{
    /// <summary>
    /// Settings store kept in one XML file (a StorageDataContainer): each stored object is one
    /// Document holding its XML under its Id.
    /// </summary>
    public class StorageManager : IStorageService
    {
        private StorageDataContainer container = new StorageDataContainer();
        private string storageFile = string.Empty;

        public StorageManager(string storageName)
        {
            StorageName = storageName;
        }

        public string StorageName { get; private set; }

        /// <summary>
        /// Reads the store from the file; a missing file starts an empty store.
        /// </summary>
        public void LoadStorage(string fileName)
        {
            storageFile = fileName;
            container = System.IO.File.Exists(fileName)
                ? SerializationUtility.DeserializeXml<StorageDataContainer>(fileName)
                : new StorageDataContainer();
        }

        public void SaveStorage()
        {
            string folder = Path.GetDirectoryName(storageFile);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            SerializationUtility.SerializeXml(container, storageFile);
        }

        /// <summary>
        /// The object stored under the Id, or null when there is none.
        /// </summary>
        public T GetData<T>(Guid id) where T : BaseStorageData
        {
            Document doc = container.Items.Find(d => d.Id == id);
            if (doc == null)
                return null;
            using (var reader = new StringReader(doc.Data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Stores the object under its Id, replacing what was stored there.
        /// </summary>
        public void StoreData<T>(T data) where T : BaseStorageData
        {
            container.Items.RemoveAll(d => d.Id == data.Id);
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
                container.Items.Add(new Document { Id = data.Id, Data = writer.ToString() });
            }
        }
    }
}
