using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Objects;
using Cymevio.Framework.Data;

namespace Cymevio.Business.Data.Base
{
    /// <summary>
    /// A file of the project. The item itself is written into Project.xml with
    /// NProjectDefinition.Items; its content is an entry of the project archive, named
    /// ModuleName (or DirectoryPath) plus Name, and is held in DataAsStream or Data once loaded.
    /// </summary>
    [Serializable]
    public class ProjectItem : BaseProjectItem
    {
        public enum Status
        {
            None,
            New
        }

        public ProjectItem()
        {
            DbObjectType = DbObjectType.File;
        }

        /// <summary>
        /// Path in the project ("..\Module\Name") or, for a linked file, the file on disk.
        /// </summary>
        public string FilePath { get; set; } = string.Empty;

        /// <summary>
        /// Path of the file on disk: a linked file, or a temporary copy of the content.
        /// </summary>
        public string FullPath { get; set; } = string.Empty;

        /// <summary>
        /// Folder of the item inside its module; empty means the module root.
        /// </summary>
        public string DirectoryPath { get; set; } = string.Empty;

        public string Extension { get; set; } = string.Empty;

        /// <summary>
        /// True when the item only points at FullPath and its content is not stored in the project.
        /// </summary>
        public bool FileLink { get; set; }

        [XmlIgnore]
        public Status ItemStatus { get; set; }

        [XmlIgnore]
        public Stream DataAsStream { get; set; }

        [XmlIgnore]
        public Image PreviewImage { get; set; }

        [XmlIgnore]
        public BaseWorkControlWin Control { get; set; }

        // Held as object: a field of a WPF type keeps the class from loading where WPF is missing (Mono).
        private object wpfControl;

        [XmlIgnore]
        public BaseWorkControlWpf WpfControl { get { return (BaseWorkControlWpf)wpfControl; } set { wpfControl = value; } }

        /// <summary>
        /// The item's data source as a list; empty while DataSource is not set.
        /// </summary>
        [XmlIgnore]
        public List<string> DataSources
        {
            get { return string.IsNullOrEmpty(DataSource) ? new List<string>() : new List<string> { DataSource }; }
        }

        /// <summary>
        /// Tables picked from the data source for a new item; empty when none were picked.
        /// </summary>
        [XmlIgnore]
        public List<DbObject> SourceTables { get; } = new List<DbObject>();

        /// <summary>
        /// Name of the preview entry stored beside the item, e.g. "Sales.dash_Preview.png".
        /// </summary>
        public string PreviewName
        {
            get { return string.Format("{0}_Preview.png", Name); }
        }

        /// <summary>
        /// Preview file beside FullPath; empty while the item has no file on disk.
        /// </summary>
        public string PreviewPath
        {
            get { return string.IsNullOrEmpty(FullPath) ? string.Empty : string.Format("{0}_Preview.png", FullPath); }
        }

        /// <summary>
        /// Reads the loaded content (DataAsStream) as XML of the given type.
        /// </summary>
        public object Deserialize(Type type)
        {
            DataAsStream.Position = 0;
            return new XmlSerializer(type).Deserialize(DataAsStream);
        }

        public T Deserialize<T>()
        {
            return (T)Deserialize(typeof(T));
        }

        /// <summary>
        /// Writes Data as XML of type T, rewound for reading.
        /// </summary>
        public override MemoryStream Serialize<T>()
        {
            var stream = new MemoryStream();
            new XmlSerializer(typeof(T)).Serialize(stream, Data);
            stream.Position = 0;
            return stream;
        }
    }
}
