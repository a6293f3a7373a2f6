using System;
using System.Xml.Serialization;

namespace Cymevio.File.Data.Settings
{
    /// <summary>
    /// Represents a single file name and path
    /// </summary>
    [Serializable]
    public class FileItem
    {
        /// <summary>
        /// Set when the object is constructed, so an item read back from XML keeps its stored time
        /// only if the element is present.
        /// </summary>
        private DateTime addTime = DateTime.Now;

        /// <summary>
        /// Starts empty rather than null, so readers can call string methods on an unset path.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// Construct
        /// </summary>
        public FileItem()
        {
        }

        /// <summary>
        /// Gets or sets the add time .
        /// </summary>
        public DateTime AddTime
        {
            get { return addTime; }
            set { addTime = value; }
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
    }
}
