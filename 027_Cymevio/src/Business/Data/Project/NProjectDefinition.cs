/*
 * Holds a project's item list, display settings and connection settings, and persists them as XML
 * with the connections encrypted. Adding or removing items through the Items collection events
 * marks the project dirty, and each write through IsDirty raises PropertyChanged so bound views
 * can react. Save encrypts the ConnectionContainer into ConnectionsAsBytes before the XML is
 * written, and Load reverses this after deserializing. Both take the same sfr value, so a project
 * can only be loaded with the sfr it was saved with. Item lookups match module, directory and
 * names case-insensitively.
 */
namespace Cymevio.Business.Data.Project
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Cymevio.Business.Data.Base;
    using Cymevio.Framework.Data;
    using Cymevio.Common.Framework;
    using Cymevio.Common.Serialization;

    using System.ComponentModel;
    using Cymevio.Database.Objects;

    [Serializable]
    public class NProjectDefinition : INotifyPropertyChanged, IDisposable
    {
        #region Public Constructors  and Constants

        public const string compilerVersion = "v4.0";
        /// <summary>
        /// The prefix is three characters long (two dots plus one separator), which is why
        /// ContainsItem strips it with Substring(3).
        /// </summary>
        public static string ProjectFilePathExt = ".." + Path.DirectorySeparatorChar;

        /// <summary>
        /// The constructor subscribes to the collection that Items holds at that moment; Dispose
        /// detaches from whatever Items holds when it is called.
        /// </summary>
        public NProjectDefinition()
        {
            Items.OnItemAdded += Items_OnItemAdded;
            Items.OnItemRemoved += Items_OnItemRemoved;
        }

        #endregion Public Constructors
        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events
        #region Public Properties


        public bool SlideDashboards { get; set; }
        /// <summary>
        /// Defaults to 5000 and is stored as a plain int; nothing in this class checks its range.
        /// </summary>
        public int SlideInterval { get; set; } = 5000;

        [XmlArray("Items")]
        [XmlArrayItem(typeof(ProjectItem))]
        public DbObjectCollection<DbObject> Items { get; set; } = new DbObjectCollection<DbObject>();
        /// <summary>
        /// Refers to if this project has been changed since loading
        /// </summary>
        [XmlIgnore]
        public bool IsDirty
        {
            get
            {
                return _IsDirty;
            }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _IsDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }

        public string FrameworkVersion
        {
            get { return frameworkVersion; }
            set { frameworkVersion = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public string ProjectFilePath
        {
            get { return this.projectFilePath; }
            set { projectFilePath = value; }
        }

        public string ActiveConnection
        {
            get
            {
                return this._ActiveConnection;
            }
            set
            {
                this._ActiveConnection = value;
                this.OnPropertyChanged("ActiveConnection");
            }
        }

        /// <summary>
        /// Excluded from the XML because it is stored through ConnectionsAsBytes instead, in
        /// encrypted form.
        /// </summary>
        [XmlIgnore]
        public ConnectionContainer ConnectionContainer
        {
            get
            {
                return this.connectionContainer;
            }
            set
            {
                this.connectionContainer = value;
            }
        }

        public byte[] ConnectionsAsBytes
        {
            get { return this.connectionsAsBytes; }
            set { this.connectionsAsBytes = value; }
        }

        public List<string> LastUsedFiles
        {
            get
            {
                return this._LastUsedFiles;
            }
            set
            {
                this._LastUsedFiles = value;
            }
        }
        #endregion Public Properties
        #region Private Fields

        private bool _IsDirty;

        /// <summary>
        /// Stored in encrypted serialized form
        /// </summary>
        private byte[] connectionsAsBytes;

        private string _ActiveConnection = string.Empty;

        private List<string> _LastUsedFiles = new List<string>();

        /// <summary>
        /// Each instance creates its own helper for Save, while the static Load creates a separate
        /// one.
        /// </summary>
        private readonly RijndaelHelper encHelper = RijndaelHelper.Create();

        private string frameworkVersion = "2.0";

        private string projectName = string.Empty;

        private string projectFilePath = string.Empty;

        private ConnectionContainer connectionContainer = new ConnectionContainer();

        #endregion Private Fields
        #region Public Methods

        public void Dispose()
        {
            Items.OnItemAdded -= Items_OnItemAdded;
            Items.OnItemRemoved -= Items_OnItemRemoved;
        }

        #endregion Public Methods


        void Items_OnItemRemoved(object sender, BaseCollectionEventArgs<DbObject> cea)
        {
            IsDirty = true;
        }

        void Items_OnItemAdded(object sender, BaseCollectionEventArgs<DbObject> cea)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Each item's delete is wrapped in its own try block, so a missing or locked file is
        /// skipped and the remaining items are still processed. IsDirty is set even if every delete
        /// failed.
        /// </summary>
        private void DeleteItems(IEnumerable<ProjectItem> items)
        {
            foreach (var projectItem in items)
            {
                try
                {
                    if (projectItem.FullPath.Length > 0)
                    {
                        File.Delete(projectItem.FullPath);
                    }

                    if (projectItem.PreviewPath.Length > 0)
                    {
                        File.Delete(projectItem.PreviewPath);
                    }
                }
                catch { }
            }

            this.IsDirty = true;
        }

        /// <summary>
        /// An empty directoryPath means the module's root, which is represented by a directory path
        /// equal to the module name. Items with an empty DirectoryPath are changed in place to this
        /// convention as they are scanned. Every entry in Items is cast to ProjectItem, so any
        /// other DbObject causes an InvalidCastException.
        /// </summary>
        public DbObjectCollection<DbObject> GetItems(string moduleName, string directoryPath)
        {
            if (directoryPath == "")
            {
                directoryPath = moduleName;
            }

            var o = new List<DbObject>();
            foreach (ProjectItem projectItem in Items)
            {
                if(projectItem.DirectoryPath == "")
                {
                    projectItem.DirectoryPath = projectItem.ModuleName;
                }

                if (projectItem.ModuleName.Equals(moduleName, StringComparison.OrdinalIgnoreCase) && projectItem.DirectoryPath.Equals(directoryPath, StringComparison.OrdinalIgnoreCase))
                {

                    // Folder items get their closed-folder icon each time they are listed.
                    if (projectItem.DbObjectType == DbObjectType.Folder)
                    {
                        projectItem.ImageKey = "FolderClosed";
                        projectItem.Image = Cymevio.Business.Data.Properties.Resources.Folder16;
                    }

                    o.Add(projectItem);
                }
            }

            // Results are ordered by DbObjectType and then by Name, so items of the same type are
            // listed together alphabetically.
            return new DbObjectCollection<DbObject>(o.OrderBy(i => i.DbObjectType).ThenBy(i => i.Name));
        }

        /// <summary>
        /// Returns a file from the project
        /// </summary>
        public ProjectItem GetProjectItem(string moduleName, string itemName)
        {
            // Passing "" limits the search to items in the module's root directory, so an item in
            // a subdirectory of the module is not found.
            foreach (ProjectItem item in GetItems(moduleName, ""))
            {
                if (item.Name.Equals(itemName, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches all items regardless of module or directory and returns the first
        /// case-insensitive name match.
        /// </summary>
        public ProjectItem GetItem(string name)
        {
            foreach (ProjectItem item in Items)
            {
                if (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Verifies whether an item by the given path has been included in the project
        /// </summary>
        /// <param name="fullPathName">Path of the item to look for</param>
        /// <returns>The matching item, or null</returns>
        public ProjectItem ContainsItem(string fullPathName)
        {
            foreach (ProjectItem item in Items)
            {
                string filePath = item.FilePath;
                // For example, with '/' as the separator, the FilePath "../Reports/a.rpt" is
                // compared as "Reports/a.rpt". The prefix test is case-sensitive, but the path
                // comparison is not.
                if (item.FilePath.StartsWith(ProjectFilePathExt, StringComparison.Ordinal))
                {
                    filePath = item.FilePath.Substring(3);
                }

                if (filePath.Equals(fullPathName, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Generates name and location for new item
        /// </summary>
        public void GetTempFile(ProjectItem item, string ext)
        {
            // An item that already has a path is left untouched, so calling this repeatedly is
            // harmless.
            if (string.IsNullOrEmpty(item.FullPath))
            {
                item.FullPath = GetTempFileName(ext);

                if (!File.Exists(item.FullPath))
                {
                    // Creates an empty file so that the path exists on disk. The returned stream
                    // is disposed immediately to release the handle.
                    File.Create(item.FullPath).Dispose();
                }
            }
        }

        public string GetTempFileName(string ext)
        {
            // Path.GetTempFileName creates a zero-byte .tmp file to reserve a unique name.
            var tempName = Path.GetTempFileName();

            // Remove the placeholder .tmp file
            File.Delete(tempName);

            // The four characters cut are ".tmp", so "tmp1.tmp" with ext ".rpt" becomes
            // "tmp1.rpt". ext must include its own leading dot.
            return tempName.Substring(0, tempName.Length - 4) + ext;
        }

        public string GetSubFileName(string fileName)
        {
            return string.Format("{0}_Preview.png", fileName);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public MemoryStream Save(string sfr)
        {
            var ms = new MemoryStream();
            Save(ms, sfr);
            return ms;
        }

        public void Save(MemoryStream ms, string sfr)
        {
            using (var encryptedMs = new MemoryStream())
            {
                // This must run before the XML step so that the freshly encrypted connections are
                // included in the serialized ConnectionsAsBytes. Reordering these steps would
                // write the previous bytes.
                this.encHelper.SerializeAndEncryptFile(this.ConnectionContainer, encryptedMs, sfr);

                this.ConnectionsAsBytes = encryptedMs.ToArray();

                SerializationUtility.SerializeXml<NProjectDefinition>(this, ms);
            }

            // Reached only if serialization did not throw, so a failed save leaves the dirty flag
            // unchanged.
            IsDirty = false;
        }


        public static NProjectDefinition Load(Stream ms, string sfr)
        {
            var encHelper = RijndaelHelper.Create();

            // Deserialization restores ConnectionsAsBytes but leaves ConnectionContainer at its
            // constructor default until the next line replaces it.
            var projectDefinition = SerializationUtility.DeserializeXml<NProjectDefinition>(ms);
            projectDefinition.ConnectionContainer = encHelper.DeserializeAndDecryptFile<ConnectionContainer>(projectDefinition.ConnectionsAsBytes, sfr);

            // Resets the flag so that a freshly loaded project counts as unchanged, even if
            // filling Items during deserialization raised item events.
            projectDefinition.IsDirty = false;

            return projectDefinition;
        }

    }
}
